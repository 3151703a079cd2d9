/// <summary>
/// Typed rows for the game's data sheets: boss modes, two buddies, the character upgrade table,
/// character skins, localized strings and stages. Every class keeps its values in private fields
/// marked SerializeField, which Unity's serializer and JsonUtility read and write by field name.
/// Each value is exposed through a public property with a plain getter and setter that does no
/// checking. The classes hold no logic and do not reference one another; whatever loads the sheets
/// fills them, and the game reads them through the properties.
/// </summary>
[System.Serializable]
public class bossmodesheetData
{

	/// <summary>
	/// Unity matches serialized data to fields by name, so renaming any of these private fields
	/// drops the value already stored for it; property names can change freely because properties
	/// are not serialized.
	/// </summary>
	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private string mode;
	[UnityEngine.SerializeField]
	private string bossname;
	/// <summary>
	/// Boss hit points and gold are long, so sheet values above int's 2,147,483,647 fit without
	/// wrapping.
	/// </summary>
	[UnityEngine.SerializeField]
	private long bosshp;
	/// <summary>
	/// piecechance is a float, and nothing here limits its range, so whatever scale the sheet uses
	/// is passed through unchanged.
	/// </summary>
	[UnityEngine.SerializeField]
	private float piecechance;
	[UnityEngine.SerializeField]
	private long gold;

	/// <summary>
	/// Each property reads and writes its backing field directly, and the row is a class, so a
	/// setter call changes the row for every holder of this object.
	/// </summary>
	public int Id { get { return id; } set { id = value; } }
	public string Mode { get { return mode; } set { mode = value; } }
	public string Bossname { get { return bossname; } set { bossname = value; } }
	public long Bosshp { get { return bosshp; } set { bosshp = value; } }
	public float Piecechance { get { return piecechance; } set { piecechance = value; } }
	public long Gold { get { return gold; } set { gold = value; } }
}
/// <summary>
/// buddy1Data and buddy2Data declare the same seven fields in the same order but are separate
/// types, so rows of one cannot be stored in a list typed for the other without copying.
/// </summary>
[System.Serializable]
public class buddy1Data
{

	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private int level;
	/// <summary>
	/// currentdmg and goldcost are long like the character sheet's damage and cost columns, while
	/// attackspd, criticalchance and criticalrat are float.
	/// </summary>
	[UnityEngine.SerializeField]
	private long currentdmg;
	[UnityEngine.SerializeField]
	private long goldcost;
	[UnityEngine.SerializeField]
	private float attackspd;
	[UnityEngine.SerializeField]
	private float criticalchance;
	[UnityEngine.SerializeField]
	private float criticalrat;

	public int Id { get { return id; } set { id = value; } }
	public int Level { get { return level; } set { level = value; } }
	public long Currentdmg { get { return currentdmg; } set { currentdmg = value; } }
	public long Goldcost { get { return goldcost; } set { goldcost = value; } }
	public float Attackspd { get { return attackspd; } set { attackspd = value; } }
	public float Criticalchance { get { return criticalchance; } set { criticalchance = value; } }
	public float Criticalrat { get { return criticalrat; } set { criticalrat = value; } }
}
/// <summary>
/// Same layout as buddy1Data; a field added to buddy1Data is not picked up here and has to be added
/// separately.
/// </summary>
[System.Serializable]
public class buddy2Data
{

	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private int level;
	[UnityEngine.SerializeField]
	private long currentdmg;
	[UnityEngine.SerializeField]
	private long goldcost;
	[UnityEngine.SerializeField]
	private float attackspd;
	[UnityEngine.SerializeField]
	private float criticalchance;
	[UnityEngine.SerializeField]
	private float criticalrat;

	public int Id { get { return id; } set { id = value; } }
	public int Level { get { return level; } set { level = value; } }
	public long Currentdmg { get { return currentdmg; } set { currentdmg = value; } }
	public long Goldcost { get { return goldcost; } set { goldcost = value; } }
	public float Attackspd { get { return attackspd; } set { attackspd = value; } }
	public float Criticalchance { get { return criticalchance; } set { criticalchance = value; } }
	public float Criticalrat { get { return criticalrat; } set { criticalrat = value; } }
}
/// <summary>
/// One row per id and level of the character upgrade table, where each upgradeable stat sits next
/// to its own cost column and every cost is a long.
/// </summary>
[System.Serializable]
public class charactersheetData
{

	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private int level;
	/// <summary>
	/// The punch name is kept once per language in five separate string fields, matching the five
	/// columns of languagesheetData, so a caller has to pick the field for the current language
	/// itself.
	/// </summary>
	[UnityEngine.SerializeField]
	private string punchnamekor;
	[UnityEngine.SerializeField]
	private string punchnameeng;
	[UnityEngine.SerializeField]
	private string punchnamejp;
	[UnityEngine.SerializeField]
	private string punchnamecn;
	[UnityEngine.SerializeField]
	private string punchnametw;
	[UnityEngine.SerializeField]
	private long currentdmg;
	[UnityEngine.SerializeField]
	private long plusdmg;
	[UnityEngine.SerializeField]
	private long levelupgoldcost;
	[UnityEngine.SerializeField]
	private float attackspeed;
	[UnityEngine.SerializeField]
	private long attackspeedcost;
	[UnityEngine.SerializeField]
	private float criticalchance;
	[UnityEngine.SerializeField]
	private long criticalchancecost;
	[UnityEngine.SerializeField]
	private float criticaldmgrat;
	[UnityEngine.SerializeField]
	private long criticaldmgratcost;
	/// <summary>
	/// bunnotouch is a long here but an int in characterskinsheetData, so code that combines the
	/// two must convert between them.
	/// </summary>
	[UnityEngine.SerializeField]
	private long bunnotouch;
	[UnityEngine.SerializeField]
	private long bunnotouchcost;
	[UnityEngine.SerializeField]
	private float bunnotimesec;
	[UnityEngine.SerializeField]
	private long bunnotimeseccost;

	public int Id { get { return id; } set { id = value; } }
	public int Level { get { return level; } set { level = value; } }
	public string Punchnamekor { get { return punchnamekor; } set { punchnamekor = value; } }
	public string Punchnameeng { get { return punchnameeng; } set { punchnameeng = value; } }
	public string Punchnamejp { get { return punchnamejp; } set { punchnamejp = value; } }
	public string Punchnamecn { get { return punchnamecn; } set { punchnamecn = value; } }
	public string Punchnametw { get { return punchnametw; } set { punchnametw = value; } }
	public long Currentdmg { get { return currentdmg; } set { currentdmg = value; } }
	public long Plusdmg { get { return plusdmg; } set { plusdmg = value; } }
	public long Levelupgoldcost { get { return levelupgoldcost; } set { levelupgoldcost = value; } }
	public float Attackspeed { get { return attackspeed; } set { attackspeed = value; } }
	public long Attackspeedcost { get { return attackspeedcost; } set { attackspeedcost = value; } }
	public float Criticalchance { get { return criticalchance; } set { criticalchance = value; } }
	public long Criticalchancecost { get { return criticalchancecost; } set { criticalchancecost = value; } }
	public float Criticaldmgrat { get { return criticaldmgrat; } set { criticaldmgrat = value; } }
	public long Criticaldmgratcost { get { return criticaldmgratcost; } set { criticaldmgratcost = value; } }
	public long Bunnotouch { get { return bunnotouch; } set { bunnotouch = value; } }
	public long Bunnotouchcost { get { return bunnotouchcost; } set { bunnotouchcost = value; } }
	public float Bunnotimesec { get { return bunnotimesec; } set { bunnotimesec = value; } }
	public long Bunnotimeseccost { get { return bunnotimeseccost; } set { bunnotimeseccost = value; } }
}
/// <summary>
/// In the skin row, id and piece are int and skinname, category and grade are strings; the
/// remaining fields are floats except bunnotouch, which is an int, and criticaldmgrat, which is a
/// string.
/// </summary>
[System.Serializable]
public class characterskinsheetData
{

	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private string skinname;
	[UnityEngine.SerializeField]
	private string category;
	[UnityEngine.SerializeField]
	private string grade;
	[UnityEngine.SerializeField]
	private int piece;
	[UnityEngine.SerializeField]
	private float attackrate;
	[UnityEngine.SerializeField]
	private float attackspeed;
	[UnityEngine.SerializeField]
	private float criticalchance;
	/// <summary>
	/// criticaldmgrat is a string in this row although the field of the same name is a float in
	/// charactersheetData, so any arithmetic with it needs a parse first.
	/// </summary>
	[UnityEngine.SerializeField]
	private string criticaldmgrat;
	[UnityEngine.SerializeField]
	private int bunnotouch;
	[UnityEngine.SerializeField]
	private float bunnotime;
	[UnityEngine.SerializeField]
	private float goldrate;
	[UnityEngine.SerializeField]
	private float speedpotiontime;
	[UnityEngine.SerializeField]
	private float bunnopotiontime;
	[UnityEngine.SerializeField]
	private float droppotiontime;
	[UnityEngine.SerializeField]
	private float allpotiontime;
	[UnityEngine.SerializeField]
	private float bosstime;

	/// <summary>
	/// None of these setters validate, so a negative or zero rate assigned here is stored as is.
	/// </summary>
	public int Id { get { return id; } set { id = value; } }
	public string Skinname { get { return skinname; } set { skinname = value; } }
	public string Category { get { return category; } set { category = value; } }
	public string Grade { get { return grade; } set { grade = value; } }
	public int Piece { get { return piece; } set { piece = value; } }
	public float Attackrate { get { return attackrate; } set { attackrate = value; } }
	public float Attackspeed { get { return attackspeed; } set { attackspeed = value; } }
	public float Criticalchance { get { return criticalchance; } set { criticalchance = value; } }
	public string Criticaldmgrat { get { return criticaldmgrat; } set { criticaldmgrat = value; } }
	public int Bunnotouch { get { return bunnotouch; } set { bunnotouch = value; } }
	public float Bunnotime { get { return bunnotime; } set { bunnotime = value; } }
	public float Goldrate { get { return goldrate; } set { goldrate = value; } }
	public float Speedpotiontime { get { return speedpotiontime; } set { speedpotiontime = value; } }
	public float Bunnopotiontime { get { return bunnopotiontime; } set { bunnopotiontime = value; } }
	public float Droppotiontime { get { return droppotiontime; } set { droppotiontime = value; } }
	public float Allpotiontime { get { return allpotiontime; } set { allpotiontime = value; } }
	public float Bosstime { get { return bosstime; } set { bosstime = value; } }
}
/// <summary>
/// Language row with one string per language and no id field, unlike every other row type here.
/// </summary>
[System.Serializable]
public class languagesheetData
{

	/// <summary>
	/// The five field names kor, eng, jp, cn and tw mirror the suffixes of the punch name fields in
	/// charactersheetData.
	/// </summary>
	[UnityEngine.SerializeField]
	private string kor;
	[UnityEngine.SerializeField]
	private string eng;
	[UnityEngine.SerializeField]
	private string jp;
	[UnityEngine.SerializeField]
	private string cn;
	[UnityEngine.SerializeField]
	private string tw;

	public string Kor { get { return kor; } set { kor = value; } }
	public string Eng { get { return eng; } set { eng = value; } }
	public string Jp { get { return jp; } set { jp = value; } }
	public string Cn { get { return cn; } set { cn = value; } }
	public string Tw { get { return tw; } set { tw = value; } }
}
/// <summary>
/// Stage row keyed by id and chapter; background, enemynormal, diesound and hitsound are stored as
/// plain strings and are not checked here.
/// </summary>
[System.Serializable]
public class stagesheetData
{

	[UnityEngine.SerializeField]
	private int id;
	[UnityEngine.SerializeField]
	private int chapter;
	[UnityEngine.SerializeField]
	private string background;
	[UnityEngine.SerializeField]
	private string enemynormal;
	/// <summary>
	/// enemynormalhp, enemynormalgold and enemybosshp use long, so values beyond int's range load
	/// without overflow.
	/// </summary>
	[UnityEngine.SerializeField]
	private long enemynormalhp;
	[UnityEngine.SerializeField]
	private long enemynormalgold;
	[UnityEngine.SerializeField]
	private long enemybosshp;
	[UnityEngine.SerializeField]
	private string diesound;
	[UnityEngine.SerializeField]
	private string hitsound;

	/// <summary>
	/// Like the other rows, these properties only forward to the fields; a row created with new has
	/// null strings and zero numbers until something assigns them.
	/// </summary>
	public int Id { get { return id; } set { id = value; } }
	public int Chapter { get { return chapter; } set { chapter = value; } }
	public string Background { get { return background; } set { background = value; } }
	public string Enemynormal { get { return enemynormal; } set { enemynormal = value; } }
	public long Enemynormalhp { get { return enemynormalhp; } set { enemynormalhp = value; } }
	public long Enemynormalgold { get { return enemynormalgold; } set { enemynormalgold = value; } }
	public long Enemybosshp { get { return enemybosshp; } set { enemybosshp = value; } }
	public string Diesound { get { return diesound; } set { diesound = value; } }
	public string Hitsound { get { return hitsound; } set { hitsound = value; } }
}
/// <summary>
/// Reads a sheet from Resources/Sheets/&lt;name&gt;.csv: the first line names the fields, each
/// further line is one row (row index = line number - 1; an empty line is an empty row). Cells
/// hold no commas; a missing or empty cell leaves the field at its default.
/// </summary>
public static class CSVReader
{
	public static T[] Read<T>(string name) where T : new()
	{
		string text = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Sheets/" + name).text.Replace("\r", "");
		string[] lines = text.TrimEnd('\n').Split('\n');
		string[] header = lines[0].Split(',');
		System.Reflection.FieldInfo[] fields = new System.Reflection.FieldInfo[header.Length];
		for (int i = 0; i < header.Length; i++)
			fields[i] = typeof(T).GetField(header[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		T[] rows = new T[lines.Length - 1];
		for (int r = 1; r < lines.Length; r++)
		{
			rows[r - 1] = new T();
			string[] cells = lines[r].Split(',');
			for (int i = 0; i < cells.Length && i < fields.Length; i++)
			{
				if (cells[i].Length > 0)
					fields[i].SetValue(rows[r - 1], System.Convert.ChangeType(cells[i], fields[i].FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		return rows;
	}
}
/// <summary>
/// The sheet containers: each holds its rows in dataArray, read when the container is made.
/// </summary>
[System.Serializable]
public class bossmodesheet { public bossmodesheetData[] dataArray = CSVReader.Read<bossmodesheetData>("bossmodesheet"); }
[System.Serializable]
public class buddy1 { public buddy1Data[] dataArray = CSVReader.Read<buddy1Data>("buddy1"); }
[System.Serializable]
public class buddy2 { public buddy2Data[] dataArray = CSVReader.Read<buddy2Data>("buddy2"); }
[System.Serializable]
public class charactersheet { public charactersheetData[] dataArray = CSVReader.Read<charactersheetData>("charactersheet"); }
[System.Serializable]
public class characterskinsheet { public characterskinsheetData[] dataArray = CSVReader.Read<characterskinsheetData>("characterskinsheet"); }
[System.Serializable]
public class languagesheet { public languagesheetData[] dataArray = CSVReader.Read<languagesheetData>("languagesheet"); }
[System.Serializable]
public class stagesheet { public stagesheetData[] dataArray = CSVReader.Read<stagesheetData>("stagesheet"); }
