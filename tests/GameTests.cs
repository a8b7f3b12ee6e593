/*
 * Drives the one shared GalaxxorGame through its private Update and Draw, with key states faked
 * through Hooks, and checks the title screen, starting a game, choosing the starting stage,
 * toggling sound and returning to the title after the last ship is lost. Every test starts from a
 * known state because the same game object carries over between tests, which run one at a time.
 * StartWith is the usual way into play: one update with Space held, then one with it released. The
 * Esc test launches the built game as a separate process and sends real key events to its window
 * through xdotool.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Galaxxor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Galaxxor.Tests.Hooks;

namespace Galaxxor.Tests
{
    /// <summary>The jobs GalaxxorGame.Update runs from the keyboard: title, begin, later stage, quit, sound.</summary>
    [Collection("game")]
    public class GameTests
    {
        readonly GalaxxorGame game;

        public GameTests(GameFixture fixture)
        {
            game = fixture.Game;
            // The game keeps whatever mode the previous test left it in, so each test starts again
            // at the title screen with sound on.
            Set(game, "GameMode", GalaxxorGame.GAME_MODE_INTRO_SCREEN);
            Set(game, "SoundOn", true);
            // With no arguments the held-key list is emptied, so no key pressed in an earlier test
            // still counts as held.
            HoldKeys();
        }

        /// <summary>
        /// The first update with Space held only reaches the space-down mode. The second update,
        /// with Space released and the given keys held, builds the level and stores it in myLevel.
        /// Any digits held at that moment choose the stage.
        /// </summary>
        Level StartWith(params Keys[] held)
        {
            HoldKeys(Keys.Space);
            Update(game);
            HoldKeys(held);
            Update(game);
            return Get<Level>(game, "myLevel");
        }

        [Fact]
        public void TitleScreenScrollsStarsPulsesTitleAndDrawsItsText()
        {
            Assert.Equal(500, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(650, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            int star = Get<int[]>(game, "StarPieces")[0];
            int[] phases = (int[])Get<int[]>(game, "TitleText").Clone();

            for (int i = 0; i < 5; i++) Update(game);

            // Over five updates the first star moves down by 10 pixels in total. If that takes it
            // past 700, it wraps by 800: a star at 695 is expected at -95.
            int moved = star + 10 > 700 ? star + 10 - 800 : star + 10;
            Assert.Equal(moved, Get<int[]>(game, "StarPieces")[0]);
            int[] now = Get<int[]>(game, "TitleText");
            // Over the same five updates each of the ten title phases goes up by one, and a phase
            // of 10 wraps to 1.
            for (int i = 0; i < 10; i++) Assert.Equal(phases[i] == 10 ? 1 : phases[i] + 1, now[i]);

            // The lambda ignores the batch that Render supplies, because Game.Draw does its own
            // drawing. The colour tests then check cyan text and white text inside fixed
            // rectangles.
            Color[] pixels = Render(game.GraphicsDevice, _ => Call(game, "Draw", new GameTime()));
            Assert.Equal(GalaxxorGame.GAME_MODE_INTRO_SCREEN, Get<int>(game, "GameMode"));
            Assert.True(Hooks.Any(pixels, 40, 60, 150, 30, c => c.R < 40 && c.G > 100 && c.B > 100), "first GALAXXOR copy");
            Assert.True(Hooks.Any(pixels, 310, 330, 150, 30, c => c.R < 40 && c.G > 100 && c.B > 100), "tenth GALAXXOR copy");
            Assert.True(Hooks.Any(pixels, 110, 410, 250, 30, c => c.R > 200 && c.G > 200 && c.B > 200), "PRESS <SPACEBAR>");
            Assert.True(Hooks.Any(pixels, 145, 530, 150, 30, c => c.R < 40 && c.G > 100 && c.B > 100), "version line");
        }

        [Fact]
        public void SpacePressedAndReleasedBuildsStageOneWhichLeavesItsIntroAfterThePause()
        {
            HoldKeys(Keys.Space);
            Update(game);
            // A second update with Space still held keeps the game in the space-down mode. The
            // stage is built only when the key is released.
            Update(game);
            Assert.Equal(GalaxxorGame.GAME_MODE_INTRO_SCREEN_SPACE_DOWN, Get<int>(game, "GameMode"));

            HoldKeys();
            Update(game);
            Assert.Equal(GalaxxorGame.GAME_MODE_LEVEL_PLAYING, Get<int>(game, "GameMode"));
            Level level = Get<Level>(game, "myLevel");
            Assert.Equal(1, Get<int>(level, "CurrentLevel"));
            Assert.Equal(Level.PATTERN_CLASSIC1, level.LevelPattern);
            Assert.Equal(Level.LEVEL_MODE_INTRO, level.LevelMode);

            Update(game);
            Assert.Equal(Level.LEVEL_MODE_INTRO, level.LevelMode);
            // An update straight after the stage is built leaves it in its intro. After a real
            // pause of just over three seconds, the next update moves it to playing.
            Thread.Sleep(3100);
            Update(game);
            Assert.Equal(Level.LEVEL_MODE_PLAYING, level.LevelMode);
        }

        [Fact]
        public void HighestDigitHeldAsSpaceIsReleasedPicksTheStartingStage()
        {
            // With 3 and 7 both held as Space is released, the test expects stage 77.
            Level level = StartWith(Keys.D3, Keys.D7);
            Assert.Equal(77, Get<int>(level, "CurrentLevel"));
        }

        [Fact]
        public void FreshSPressTogglesSoundForTheLevelBeingPlayedAndTheNextGame()
        {
            HoldKeys(Keys.S);
            Update(game);
            // Holding S through two updates toggles sound only once, so a press counts only when
            // it is fresh.
            Update(game);
            Assert.False(Get<bool>(game, "SoundOn"));

            // Releasing S here lets the later press count as fresh again.
            HoldKeys();
            Update(game);
            Level level = StartWith();
            Assert.False(level.SoundOn);

            HoldKeys(Keys.S);
            // A toggle made during play changes both the game's flag and the flag of the level
            // being played.
            Update(game);
            Assert.True(Get<bool>(game, "SoundOn"));
            Assert.True(level.SoundOn);
        }

        [Fact]
        public void LosingTheLastShipGoesBackToTheTitle()
        {
            Level level = StartWith();
            level.LivesLeft = 1;
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            Ship(level).PlayerHasBeenShot();

            // After the last ship is hit, the game stays in play for 99 updates. The 100th update
            // takes away the last life and returns to the title screen.
            for (int i = 0; i < 99; i++) Update(game);
            Assert.Equal(GalaxxorGame.GAME_MODE_LEVEL_PLAYING, Get<int>(game, "GameMode"));
            Update(game);
            Assert.Equal(0, level.LivesLeft);
            Assert.Equal(GalaxxorGame.GAME_MODE_INTRO_SCREEN, Get<int>(game, "GameMode"));
        }

        /// <summary>Runs the built game under the test's X display and presses Esc in its window.</summary>
        [Fact]
        public void EscClosesTheProgram()
        {
            var start = new ProcessStartInfo("dotnet", "Galaxxor.dll") { WorkingDirectory = AppContext.BaseDirectory };
            using Process galaxxor = Process.Start(start);
            try
            {
                // search --sync blocks until a window of the child process exists. The first
                // matching window id is used.
                string window = Xdotool("search --sync --pid " + galaxxor.Id).Split('\n')[0];
                Xdotool("windowfocus --sync " + window);
                Thread.Sleep(500);
                Assert.False(galaxxor.HasExited);
                // The key is held for 200 ms so the game's update loop sees it down for at least
                // one frame.
                Xdotool("keydown Escape");
                Thread.Sleep(200);
                Xdotool("keyup Escape");
                Assert.True(galaxxor.WaitForExit(10000));
            }
            finally
            {
                // If the game did not exit, it is killed here so the test run does not leave it
                // running.
                if (!galaxxor.HasExited) galaxxor.Kill();
            }
        }

        static string Xdotool(string args)
        {
            // timeout ends a hung xdotool call after 30 seconds and then gives a nonzero exit
            // code, which fails the assertion below.
            var start = new ProcessStartInfo("timeout", "30 xdotool " + args) { RedirectStandardOutput = true };
            using Process p = Process.Start(start);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output.Trim();
        }
    }
}
