using System;
using System.IO;
using Xunit;

public class DataManagerTests
{
	static DataManager Load(string folder)
	{
		new Runner("Main", folder).Start(new StringWriter());
		return DataManager.Instance;
	}

	// The daily reward becomes ready on a day other than the one it was last taken on, not again on the same day.
	[Fact]
	public void ANewDaySetsTheDailyFlag()
	{
		string folder = TestSetup.Folder(), before = Environment.GetEnvironmentVariable("PUNCH_DATA");
		Environment.SetEnvironmentVariable("PUNCH_DATA", folder);
		try
		{
			ES2.Save(new[] { "2000", "20000101" }, "File.txt?tag=DayDataString");
			Assert.True(Load(folder).bDaily);

			ES2.Save(false, "File.txt?tag=bDaily");
			ES2.Save(new[] { "", DateTime.Now.ToString("yyyyMMdd") }, "File.txt?tag=DayDataString");
			Assert.False(Load(folder).bDaily);
		}
		finally { Environment.SetEnvironmentVariable("PUNCH_DATA", before); }
	}
}
