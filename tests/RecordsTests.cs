/*
 * Checks how SaveRecords and LoadRecords handle records.dat. Each test uses its own new temporary
 * folder as Application.persistentDataPath, so no file from another test is read.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RecordsTests
{
    [Fact]
    public void SavedRecordsLoadBack()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("ufo").FullName;
        GlobalLogicScript.Records = new Record { HighestLevelReached = 4, HighScore = 500, TotalRescued = 7, TotalLost = 3 };
        // SaveRecords writes the four fields, and LoadRecords must read the same four back into
        // Records.
        GlobalLogicScript.SaveRecords();

        GlobalLogicScript.LoadRecords();

        Assert.Equal(4, GlobalLogicScript.Records.HighestLevelReached);
        Assert.Equal(500, GlobalLogicScript.Records.HighScore);
        Assert.Equal(7, GlobalLogicScript.Records.TotalRescued);
        Assert.Equal(3, GlobalLogicScript.Records.TotalLost);
    }

    [Fact]
    public void RecordsWithTheWrongNumberOfFieldsLoadAsZero()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("ufo").FullName;
        // records.dat holds colon-separated fields. With three instead of four, LoadRecords is
        // expected to give zero for every field rather than a partial record.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "records.dat"), "4:500:7");

        GlobalLogicScript.LoadRecords();

        Assert.Equal(0, GlobalLogicScript.Records.HighestLevelReached);
        Assert.Equal(0, GlobalLogicScript.Records.HighScore);
        Assert.Equal(0, GlobalLogicScript.Records.TotalRescued);
        Assert.Equal(0, GlobalLogicScript.Records.TotalLost);
    }
}
