/*
 * Runs the whole program from the title with scripted console input and checks its printed status
 * lines by index. The text of each line, and the count and order of the input lines, must stay in
 * step with these indexes.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : HostTest
{
    [Fact]
    public void PlaysFromTitleThroughStage00IntoTheNextStage()
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader("down\n\nup\n\nz\n30\nright 20\nz\n\n30\nright 200\nx\nz\nx\nz\nx\nright 40\n\nx\n30\nright 300\n40\n"));
        Console.SetOut(output);
        try { Program.Main(); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        string[] lines = output.ToString().Split('\n');

        Assert.Contains("clips [selectSE]", lines[1]);
        Assert.StartsWith("Stage00 | player (0.00, 0.80, 0.00)", lines[6]);
        Assert.Contains("player (1.90, 0.80", lines[7]);
        Assert.DoesNotContain("0.80", lines[9].Split('|')[1]); // in the air
        Assert.Contains("(2.00, 0.80", lines[10]); // landed
        Assert.Contains("score 10 | restrained True | clips [coinSE]", lines[11]);
        Assert.Contains("restrained False", lines[16]);
        Assert.Contains("clips [attackSE]", lines[20]);
        Assert.StartsWith("Stage01 1 | ", lines[21]);
        Assert.Contains("score 110", lines[21]);
    }
}
