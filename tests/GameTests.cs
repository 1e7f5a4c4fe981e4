/*
 * Runs the built game as a separate dotnet process, writes click and swipe commands to its
 * standard input, and splits what it prints into screens at each "----\n" separator. Play uses a
 * fresh temporary working folder unless given one. Passing the same folder to two runs lets a test
 * check what the second run reads back, such as cleared levels, best moves and the sound setting.
 * Tests index the returned array by command count: element 0 is the start screen and element n is
 * the screen after the nth command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each test runs the built game as a player does: commands on standard input, the screen read back.
public class GameTests
{
    /// <summary>
    /// Opens the zone screen, keeps Easy, the zone selected by default, and picks level 1, so the
    /// board is screens[3].
    /// </summary>
    const string Level1 = "click btPlay\nclick btGo\nclick 1\n";
    /// <summary>
    /// Solves Easy level 1 ("#@ $ .#"). The first right steps to column 2, the second pushes the
    /// box to column 4, and the third pushes it onto the target at column 5.
    /// </summary>
    const string Solve1 = "click btRight\nclick btRight\nclick btRight\n";
    const string Level3 = "click btPlay\nclick btGo\nclick 3\n";
    // Level 3 of Easy: both boxes onto the targets in 8 moves.
    const string Solve3 = "click btRight\nclick btRight\nclick btRight\nclick btLeft\nclick btDown\nclick btDown\nclick btRight\nclick btUp\n";

    /// <summary>
    /// A random folder under the temp path gives each run no earlier progress or settings to load.
    /// </summary>
    static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    // What the game printed up to and with the start screen, then up to and with each command's screen.
    static string[] Play(string commands, string folder = null)
    {
        // Runs the Game.dll copied beside the test assembly through the dotnet host.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"));
        info.WorkingDirectory = folder ?? NewFolder();
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        using (Process game = Process.Start(info))
        {
            // Draining standard error asynchronously keeps a full error pipe from stalling the
            // game while the test blocks on ReadToEnd of standard output.
            game.ErrorDataReceived += delegate { };
            game.BeginErrorReadLine();
            game.StandardInput.Write(commands);
            // Closing input marks the end of the commands, so the game can finish. ReadToEnd only
            // returns once the game's output closes.
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            Assert.Equal(0, game.ExitCode);
            // Output that ends with the separator leaves one extra element after it, which Last
            // skips.
            return output.Split("----\n");
        }
    }

    static string Last(string[] screens)
    {
        // The final element follows the last separator, so the one before it is the last command's
        // screen.
        return screens[screens.Length - 2];
    }

    [Fact]
    public void StartShowsTheMenuAfterTheSplashAndACrossPromotionAd()
    {
        // With no commands, only the start screen is printed.
        string start = Play("")[0];
        Assert.Contains("[ad] Chartboost interstitial", start);
        Assert.DoesNotContain("(splash)", start);
        Assert.Contains("[btPlay]\n[btRate]\n[btLike]\n[btMoreGames]\n", start);
    }

    [Fact]
    public void PlayShowsTheZonesAndHomeGoesBack()
    {
        string[] screens = Play("click btPlay\nclick btHome\n");
        // Easy starts selected, and both zones show 0% with no level cleared.
        Assert.Contains("[x] Easy\n3 Levels\n0%\nCleared\n[ ] Hard\n2 Levels\n0%\nCleared\n[btGo]\n[btHome]\n", screens[1]);
        Assert.Contains("[btPlay]", screens[2]);
        Assert.DoesNotContain("[btGo]", screens[2]);
    }

    [Fact]
    public void GoListsTheChosenZonesLevelsAndBackGoesToTheMenu()
    {
        string[] screens = Play("click btPlay\nclick btGo\nclick btBack\nclick btPlay\nclick Hard\nclick btGo\n");
        Assert.Contains("[ItemLevel]\n1\n[ ] tDone\n[ItemLevel(Clone)]\n2\n7x4\n[ ] tDone\n[ItemLevel(Clone)]\n3\n8x5\n[ ] tDone\n[btBack]\n", screens[2]);
        Assert.Contains("[btPlay]", screens[3]);
        Assert.Contains("[ItemLevel]\n1\n[ ] tDone\n[ItemLevel(Clone)]\n2\n7x7\n[ ] tDone\n[btBack]\n", screens[6]);
    }

    [Fact]
    public void PickingALevelBuildsItsBoard()
    {
        // Three commands come before this screen: btPlay, btGo and "1".
        string screen = Play(Level1)[3];
        Assert.Contains("Level : 1\nMoves : 0\nBoxes : 0/1\n(swipe)\n", screen);
        Assert.EndsWith("#######\n#@ $ .#\n#######\n", screen);
    }

    [Fact]
    public void ArrowsAndSwipesMoveAndPushWallsBlock()
    {
        // Traced on "#@ $ .#": btRight steps into the gap, and the swipe right pushes the box.
        // Swipe up hits the wall, so the count stays 2 with no sound. btLeft steps back and leaves
        // the box.
        string[] screens = Play(Level1 + "click btRight\nswipe right\nswipe up\nclick btLeft\n");
        Assert.Contains("(sound: move)", screens[4]);
        Assert.Contains("Moves : 1", screens[4]);
        Assert.DoesNotContain("(swipe)", screens[4]);
        Assert.EndsWith("# @$ .#\n#######\n", screens[4]);
        Assert.Contains("Moves : 2", screens[5]);
        Assert.EndsWith("#  @$.#\n#######\n", screens[5]);
        Assert.Contains("Moves : 2", screens[6]);
        Assert.DoesNotContain("(sound:", screens[6]);
        Assert.EndsWith("# @ $.#\n#######\n", screens[7]);
    }

    [Fact]
    public void UndoTakesBackStepsAndPushes()
    {
        // screens[6] follows the first undo, which takes back the push, and screens[7] follows the
        // second, which takes back the step.
        string[] screens = Play(Level1 + "click btRight\nclick btRight\nclick btUndo\nclick btUndo\n");
        Assert.Contains("Moves : 1", screens[6]);
        Assert.EndsWith("# @$ .#\n#######\n", screens[6]);
        Assert.Contains("Moves : 0", screens[7]);
        Assert.EndsWith("#@ $ .#\n#######\n", screens[7]);
    }

    [Fact]
    public void RestartRebuildsTheLevel()
    {
        string screen = Last(Play(Level1 + "click btRight\nclick btRight\nclick btRestart\n"));
        Assert.Contains("Moves : 0\nBoxes : 0/1", screen);
        Assert.EndsWith("#######\n#@ $ .#\n#######\n", screen);
    }

    [Fact]
    public void CompletingALevelShowsTheWinPanelAndSavesProgress()
    {
        string[] screens = Play(Level1 + Solve1 + "click btLevels\nclick btBack\nclick btPlay\n");
        Assert.Contains("(sound: success)", screens[6]);
        Assert.Contains("Boxes : 1/1", screens[6]);
        Assert.Contains("Moves : 3\nBest : 3\n[btReplay]\n[btNext]\n(btPrev)\n", screens[6]);
        Assert.EndsWith("#   @*#\n#######\n", screens[6]);
        Assert.Contains("[ItemLevel]\n1\n[x] tDone\n3\n[ItemLevel(Clone)]", screens[7]);
        // One of Easy's three levels cleared shows as 33%.
        Assert.Contains("3 Levels\n33%\nCleared", screens[9]);
    }

    [Fact]
    public void WinPanelReplaysAndGoesToTheNextAndPreviousLevels()
    {
        // Level 2 already has one box on a target, so Solve1 clears it. Its screens run from 3 to
        // 6, Replay is 7, the second Solve1 ends at 10, Next is 11, Solve3 ends at 19 and Prev is
        // 20.
        string[] screens = Play("click btPlay\nclick btGo\nclick 2\n" + Solve1 + "click btReplay\n" + Solve1 + "click btNext\n" + Solve3 + "click btPrev\n");
        Assert.Contains("[btReplay]\n[btNext]\n[btPrev]\n", screens[6]);
        Assert.Contains("Level : 2\nMoves : 0\nBoxes : 1/2\n", screens[7]);
        Assert.Contains("Level : 3\nMoves : 0", screens[11]);
        Assert.Contains("Moves : 8\nBest : 8\n[btReplay]\n(btNext)\n[btPrev]\n", screens[19]);
        Assert.Contains("Level : 2\nMoves : 0", screens[20]);
    }

    [Fact]
    public void LevelsButtonGoesBackToTheLevelList()
    {
        string screen = Last(Play(Level1 + "click btLevels\n"));
        Assert.Contains("[ItemLevel]", screen);
        Assert.DoesNotContain("Level : 1", screen);
        Assert.DoesNotContain("#", screen);
    }

    [Fact]
    public void SoundOffStopsTheSoundsAndIsRemembered()
    {
        string folder = NewFolder();
        // screens[4] follows the tAudio toggle, and screens[5] is the first move with sound off.
        string[] screens = Play(Level1 + "click tAudio\nclick btRight\n", folder);
        Assert.Contains("[ ] tAudio", screens[4]);
        Assert.Contains("Moves : 1", screens[5]);
        Assert.DoesNotContain("(sound:", screens[5]);
        // A second run in the same folder must load the sound setting saved by the first.
        screens = Play(Level1 + "click btRight\n", folder);
        Assert.Contains("[ ] tAudio", screens[3]);
        Assert.DoesNotContain("(sound:", screens[4]);
    }

    [Fact]
    public void RateLikeAndMoreGames()
    {
        string[] screens = Play("click btRate\nclick btLike\nclick btMoreGames\n");
        Assert.StartsWith("open URL: market://", screens[1]);
        Assert.StartsWith("open URL: https://", screens[2]);
        Assert.StartsWith("[ad] Chartboost more apps\n", screens[3]);
    }

    [Fact]
    public void EveryThirdLevelPlayShowsAnInterstitial()
    {
        // The level 1 pick is the first level play and each restart counts as another, so the
        // third, screens[5], opens with an ad from either network.
        string[] screens = Play(Level1 + "click btRestart\nclick btRestart\n");
        Assert.DoesNotContain("[ad]", screens[3] + screens[4]);
        Assert.True(screens[5].StartsWith("[ad] Unity Ads\n") || screens[5].StartsWith("[ad] AdMob interstitial\n"), screens[5]);
    }

    [Fact]
    public void ProgressIsRememberedInTheNextRun()
    {
        string folder = NewFolder();
        Play(Level1 + Solve1, folder);
        string[] screens = Play("click btPlay\nclick btGo\n", folder);
        Assert.Contains("3 Levels\n33%\nCleared", screens[1]);
        Assert.Contains("[ItemLevel]\n1\n[x] tDone\n3\n", screens[2]);
    }

    [Fact]
    public void MapsLoadWithTheirFirstLineAsTheTopRow()
    {
        // Matching the raw map file against the end of the screen shows its rows are printed in
        // file order.
        string screen = Last(Play("click btPlay\nclick Hard\nclick btGo\nclick 2\n"));
        Assert.Contains("Boxes : 0/3", screen);
        Assert.EndsWith(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Maps/Hard/w2.txt")), screen);
    }

    [Fact]
    public void BoxesCountOnTargetsAndTwoBoxesInARowDoNotMove()
    {
        // The second right pushes the first box onto a target (screens[5]). The final up,
        // screens[9], is refused because the box above has another box behind it, so Moves stays
        // at 5 after six commands.
        string[] screens = Play(Level3 + "click btRight\nclick btRight\nclick btDown\nclick btDown\nclick btRight\nclick btUp\n");
        Assert.Contains("(sound: hot)", screens[5]);
        Assert.Contains("Boxes : 1/2", screens[5]);
        Assert.Contains("#  @*. #\n#   $  #\n", screens[5]);
        Assert.Contains("Moves : 5", screens[9]);
        Assert.EndsWith("#   *. #\n#   $  #\n#   @  #\n########\n", screens[9]);
    }

    [Fact]
    public void APushFromTargetToTargetKeepsTheCountAndUndoKeepsTheBoxHot()
    {
        string[] screens = Play(Level3 + "click btRight\nclick btRight\nclick btRight\nclick btUndo\n");
        // The third right pushes the box from one target onto the next, so it plays "cool" and the
        // count stays 1/2.
        Assert.StartsWith("(sound: move)\n(sound: cool)\n", screens[6]);
        Assert.Contains("Boxes : 1/2", screens[6]);
        Assert.Contains("#   @* #", screens[6]);
        Assert.Contains("Boxes : 1/2", screens[7]);
        Assert.Contains("#  @*. #", screens[7]);
    }

    [Fact]
    public void UndoGoesBackAtMost200Moves()
    {
        // 101 right/left pairs make 202 moves, but only the last 200 can be undone. The first
        // right and left remain, which leaves Moves at 2 with the player back at the start.
        string moves = string.Concat(Enumerable.Repeat("click btRight\nclick btLeft\n", 101));
        string undos = string.Concat(Enumerable.Repeat("click btUndo\n", 201));
        string screen = Last(Play(Level1 + moves + undos));
        Assert.Contains("Moves : 2\n", screen);
        Assert.EndsWith("#@ $ .#\n#######\n", screen);
    }

    [Fact]
    public void BestOnlyImprovesAndALevelIsClearedOnce()
    {
        const string Solve5 = "click btRight\nclick btLeft\n" + Solve1;
        // Solve5 wastes two moves. The win screens are 8 (5 moves), 12 (3) and 18 (5 again, with
        // Best still 3), and the level counts once toward 33% at screens[21].
        string[] screens = Play(Level1 + Solve5 + "click btReplay\n" + Solve1 + "click btReplay\n" + Solve5 + "click btLevels\nclick btBack\nclick btPlay\n");
        Assert.Contains("Moves : 5\nBest : 5\n", screens[8]);
        Assert.Contains("Moves : 3\nBest : 3\n", screens[12]);
        Assert.Contains("Moves : 5\nBest : 3\n", screens[18]);
        Assert.Contains("[x] tDone\n3\n", screens[19]);
        Assert.Contains("3 Levels\n33%\nCleared", screens[21]);
    }
}
