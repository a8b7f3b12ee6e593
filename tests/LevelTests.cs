/*
 * Builds Level objects directly on the shared game and steps them with Level.Update and made-up
 * keyboard states. The tests cover ship movement, shots and power-up volleys, enemy waves and the
 * grid, enemy fire and dives, scoring, shots and collisions, lives, stage changes, challenge
 * stages, the bonus ship and the HUD pixels. Most tests call Playing to skip the stage intro, then
 * Quiet to kill all enemies but one bee, so there is a single controlled target. The level's
 * timers are DateTime fields, so tests either set them into the past through reflection to force
 * an event on the next frame, or sleep in real time. A fresh Space press needs a frame without
 * Space before it, which is why many tests insert an empty frame between presses.
 */
using System;
using System.Linq;
using System.Threading;
using Galaxxor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Galaxxor.Tests.Hooks;

namespace Galaxxor.Tests
{
    /// <summary>The jobs a Level runs once a stage is built: flying, firing, waves, scoring, lives, stages, bonus, HUD.</summary>
    [Collection("game")]
    public class LevelTests
    {
        /// <summary>
        /// Used only to build levels and as the graphics device for Render.
        /// </summary>
        readonly GalaxxorGame game;

        public LevelTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        /// <summary>
        /// Spins until the millisecond part of the current time lies between from and to, both
        /// included. The next frame then runs at a known point of the clock, so an outcome that
        /// depends on the clock can be repeated.
        /// </summary>
        static void WaitForMillisecond(int from, int to)
        {
            while (DateTime.Now.Millisecond < from || DateTime.Now.Millisecond > to) Thread.Sleep(1);
        }

        [Fact]
        public void ShipRisesIntoPlaceThroughItsGraceThenMovesBetweenTheLimits()
        {
            // A plain level without Playing, so the ship starts its intro below the screen at Y
            // 650.
            var level = new Level(game, 1, false);
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            Player ship = Ship(level);
            Assert.Equal(650, ship.Y);

            // The ship rises 80 pixels, from 650 to 570, in 40 frames. It is still in its intro
            // after 39 frames and starts playing on the 40th.
            Frames(level, 39);
            Assert.Equal(Player.STATUS_INTRO, ship.PLAYER_STATUS);
            Frames(level, 1);
            Assert.Equal(570, ship.Y);
            Assert.Equal(Player.STATUS_PLAYING, ship.PLAYER_STATUS);
            // The grace clock starts below its maximum when play begins and reaches it 40 frames
            // later.
            Assert.True(ship.GraceClock < Player.MaxGraceClock);
            Frames(level, 40);
            Assert.Equal(Player.MaxGraceClock, ship.GraceClock);

            // Quiet first, so that no enemy shot or dive ends the movement check early.
            Quiet(level);
            Frames(level, 1, Keys.Left);
            Assert.Equal(231, ship.X);
            Frames(level, 80, Keys.Left);
            // 80 frames are more than enough to reach each side. The ranges allow for the ship's
            // step size at the limits.
            Assert.InRange(ship.X, 8, 15);
            Frames(level, 80, Keys.Right);
            Assert.InRange(ship.X, 455, 462);
        }

        [Fact]
        public void EachSpacePressFiresOneShotAndPowerUpsFireVolleys()
        {
            Level level = Playing(game);
            Quiet(level);
            Player ship = Ship(level);

            // Holding Space for three frames fires only once. The shot starts 13 pixels right of
            // the ship's X.
            Frames(level, 3, Keys.Space);
            Assert.Single(ship.Missles);
            Assert.Equal(ship.X + 13, ship.Missles[0].X);
            // An empty frame releases Space, so the next press fires again.
            Frames(level, 1);
            Frames(level, 1, Keys.Space);
            Assert.Equal(2, ship.Missles.Count);

            // With the double power-up one press adds two shots and costs 3 bonus shots, so 200
            // becomes 197.
            level.BonusLevel = Bonus.TWO_SHOT_DOUBLE;
            level.BonusShots = 200;
            Frames(level, 1);
            Frames(level, 1, Keys.Space);
            Assert.Equal(4, ship.Missles.Count);
            Assert.Equal(197, level.BonusShots);
        }

        [Fact]
        public void PowerUpVolleysCostShotsAndFallBackToSingleShotsAtZero()
        {
            Level level = Playing(game);
            Quiet(level);
            Player ship = Ship(level);

            // The triple volley costs 5 bonus shots, so 7 becomes 2. The next volley still fires
            // three missiles, but the count stops at 0 and the power-up drops back to single.
            level.BonusLevel = Bonus.TWO_SHOT_TRIPLE;
            level.BonusShots = 7;
            Frames(level, 1, Keys.Space);
            Assert.Equal(3, ship.Missles.Count);
            Assert.Equal(2, level.BonusShots);
            Assert.Equal(Bonus.TWO_SHOT_TRIPLE, level.BonusLevel);

            Frames(level, 1);
            Frames(level, 1, Keys.Space);
            Assert.Equal(6, ship.Missles.Count);
            Assert.Equal(0, level.BonusShots);
            Assert.Equal(Bonus.TWO_SHOT_SINGLE, level.BonusLevel);

            Frames(level, 1);
            Frames(level, 1, Keys.Space);
            // Back on single fire, one press adds one missile, for 7 in total.
            Assert.Equal(7, ship.Missles.Count);
        }

        [Fact]
        public void NoShotWithNoEnemyLeftUnlessTheBonusShipFlies()
        {
            Level level = Playing(game);
            // With the last bee dead, Space fires nothing.
            Quiet(level).Mode = Enemy.MODE_DEAD;
            Frames(level, 1, Keys.Space);
            Assert.Empty(Ship(level).Missles);

            // The empty frame may have moved the level on to stage complete, so play mode is set
            // again before the bonus ship is launched.
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            BonusShip(level).StartFlying();
            Frames(level, 1);
            Frames(level, 1, Keys.Space);
            Assert.Single(Ship(level).Missles);
        }

        [Fact]
        public void WavesFlyInTurnAndHomeIntoTheBreathingGrid()
        {
            var level = new Level(game, 1, false);
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            // myBugs[1] is not part of the first wave. The first frame launches only the wave that
            // contains myBugs[0].
            Enemy first = level.myBugs[0], secondWave = level.myBugs[1];
            Assert.Equal(Enemy.MODE_WAITING_IN_THE_WINGS, first.Mode);

            Frames(level, 1);
            Assert.Equal(Enemy.MODE_INTRO, first.Mode);
            Assert.Equal(Enemy.MODE_WAITING_IN_THE_WINGS, secondWave.Mode);

            // FramesWhile stops after 2000 frames. The assertion below fails if the bee never
            // settled.
            FramesWhile(level, () => first.Mode != Enemy.MODE_IN_POSITION);
            Assert.Equal(Enemy.MODE_IN_POSITION, first.Mode);
            // It takes one more frame for the bee to sit exactly on its home grid slot, row 0 and
            // column 4.
            Frames(level, 1);
            Vector2 home = level.GetHomeGridPosition(0, 4);
            Assert.Equal(home, new Vector2(first.X, first.Y));

            // After 50 frames the home slot has moved with the grid's breathing, and the bee has
            // moved with it.
            Frames(level, 50);
            Assert.NotEqual(home, level.GetHomeGridPosition(0, 4));
            Assert.Equal(level.GetHomeGridPosition(0, 4), new Vector2(first.X, first.Y));
            FramesWhile(level, () => secondWave.Mode != Enemy.MODE_IN_POSITION);
            Assert.Equal(Enemy.MODE_IN_POSITION, secondWave.Mode);
        }

        [Fact]
        public void LaterStagesNeverRepeatTheLastPattern()
        {
            var level = new Level(game, 1, false);
            int last = level.LevelPattern;
            foreach (int stage in new[] { 2, 4, 5, 6, 8, 9, 10 })
            {
                // Sets the stage through reflection and runs the private LevelInit again. Each new
                // pattern must differ from the one before it and lie between CLASSIC1 and
                // EYE_IN_THE_SKY.
                Set(level, "CurrentLevel", stage);
                Call(level, "LevelInit");
                Assert.NotEqual(last, level.LevelPattern);
                Assert.InRange(level.LevelPattern, Level.PATTERN_CLASSIC1, Level.PATTERN_EYE_IN_THE_SKY);
                last = level.LevelPattern;
            }
        }

        [Fact]
        public void EnemiesFireAtNarrowingIntervalsAndDiveOnceAllAreInTheGrid()
        {
            Level level = Playing(game);
            Enemy bee = Quiet(level);
            // Setting the timer in the past makes the lone bee fire on the next frame, from 13
            // pixels right of its X. At stage 1 the next shot is then 2.9 to 6 seconds away, and
            // at stage 51 under half a second.
            Set(level, "TimeToNextEnemyShoot", DateTime.Now.AddSeconds(-1));
            Frames(level, 1);
            Assert.Single(level.EnemyMissles);
            Assert.Equal((int)bee.X + 13, level.EnemyMissles[0].X);
            double gap = (Get<DateTime>(level, "TimeToNextEnemyShoot") - DateTime.Now).TotalMilliseconds;
            Assert.InRange(gap, 2900, 6000);

            // The same trick with the attack timer sends the bee, the only enemy in the grid, into
            // a dive.
            Set(level, "TimeToNextEnemyAttack", DateTime.Now.AddSeconds(-1));
            Frames(level, 1);
            Assert.Equal(Enemy.MODE_ATTACKING, bee.Mode);

            Level late = Playing(game, 51);
            Quiet(late);
            Set(late, "TimeToNextEnemyShoot", DateTime.Now.AddSeconds(-1));
            Frames(late, 1);
            gap = (Get<DateTime>(late, "TimeToNextEnemyShoot") - DateTime.Now).TotalMilliseconds;
            Assert.True(gap < 500);
        }

        [Fact]
        public void FromStageFourADivingBeeMayTurnIntoATypeThatDiesOffScreen()
        {
            foreach (int stage in new[] { 3, 4 })
            {
                Level level = Playing(game, stage);
                Enemy bee = Quiet(level);
                Frames(level, 1);
                Set(level, "TimeToNextEnemyAttack", DateTime.Now.AddSeconds(-1));
                // The clock is pinned to 120 to 150 ms before the dive frame. With that timing a
                // bee diving at stage 4 becomes type 5, and at stage 3 it stays a bee.
                WaitForMillisecond(120, 150);
                Frames(level, 1);
                Assert.Equal(Enemy.MODE_ATTACKING, bee.Mode);
                Assert.Equal(stage == 4 ? 5 : Enemy.TYPE_BEE, bee.Type);

                // Moving the diver below the screen removes a type 5 for good. A bee at stage 3
                // flies back into position instead.
                bee.Y = 700;
                Frames(level, 1);
                Assert.Equal(stage == 4 ? Enemy.MODE_DEAD : Enemy.MODE_FLYING_INTO_POSITION, bee.Mode);
            }
        }

        [Fact]
        public void ShootingABeeInTheGridScoresAndKillsIt()
        {
            Level level = Playing(game);
            Enemy bee = Quiet(level);
            Shoot(level, bee);
            Assert.Equal(Enemy.MODE_DEAD, bee.Mode);
            // A bee hit in the grid is worth 50 points and adds one to ShotsHitEnemy.
            Assert.Equal(50, level.Score);
            Assert.Equal(1, level.ShotsHitEnemy);
        }

        [Fact]
        public void ScoresDependOnTypeAndOnWhetherTheShipWasInTheGrid()
        {
            Level level = Playing(game);
            Enemy target = Quiet(level);
            // Points for each type when hit in the grid and when hit in flight. Types 1 to 3 are
            // worth more in flight, and types 5 to 7 score 160 either way.
            int[] types = { 1, 2, 3, 5, 6, 7 };
            int[] inGrid = { 50, 80, 150, 160, 160, 160 };
            int[] inFlight = { 100, 160, 400, 160, 160, 160 };
            for (int i = 0; i < types.Length; i++)
            {
                foreach (bool grid in new[] { true, false })
                {
                    // The previous shot killed the target, so its type, place, angle and mode are
                    // reset. One frame runs before the new shot is placed.
                    target.Type = types[i];
                    target.X = 200;
                    target.Y = 300;
                    target.Angle = 0;
                    target.Mode = grid ? Enemy.MODE_IN_POSITION : Enemy.MODE_ATTACKING;
                    level.LevelMode = Level.LEVEL_MODE_PLAYING;
                    Frames(level, 1);
                    int before = level.Score;
                    Shoot(level, target);
                    Assert.Equal(grid ? inGrid[i] : inFlight[i], level.Score - before);
                }
            }
        }

        [Fact]
        public void TheBossNeedsTwoHits()
        {
            Level level = Playing(game);
            Enemy boss = Quiet(level);
            boss.Type = Enemy.TYPE_BOSS;
            // The first hit leaves the boss in the grid as type 4. Only the second hit kills it.
            Shoot(level, boss);
            Assert.Equal(Enemy.MODE_IN_POSITION, boss.Mode);
            Assert.Equal(4, boss.Type);
            Shoot(level, boss);
            Assert.Equal(Enemy.MODE_DEAD, boss.Mode);
        }

        [Fact]
        public void InvincibleShipsAbsorbShotsAndLoseItOneAtATimeWhenAloneInTheSky()
        {
            Level level = Playing(game);
            Enemy bee = Quiet(level);
            Enemy other = level.myBugs[1];
            other.Mode = Enemy.MODE_IN_POSITION;
            bee.SetInvincibility(true);
            // An invincible bee takes the shot without dying, without scoring and without the
            // missile surviving.
            Shoot(level, bee);
            Assert.Equal(Enemy.MODE_IN_POSITION, bee.Mode);
            Assert.Equal(0, level.Score);
            Assert.Empty(Ship(level).Missles);
            Assert.True(bee.Invincible);

            // With only two invincible enemies left, invincibility wears off one enemy at a time,
            // about 250 ms apart in real time.
            other.SetInvincibility(true);
            Frames(level, 1);
            Thread.Sleep(250);
            Frames(level, 1);
            Assert.Single(new[] { bee, other }, e => e.Invincible);
            Thread.Sleep(250);
            Frames(level, 1);
            Assert.False(bee.Invincible || other.Invincible);
        }

        [Fact]
        public void EnemyAndPlayerShotsThatMeetCancelOut()
        {
            Level level = Playing(game);
            Quiet(level);
            // The player shot sits 20 pixels below the enemy shot on the same X. One frame removes
            // both.
            Ship(level).Missles.Add(new Missle { X = 200, Y = 320 });
            level.EnemyMissles.Add(new Missle { X = 200, Y = 300 });
            Frames(level, 1);
            Assert.Empty(Ship(level).Missles);
            Assert.Empty(level.EnemyMissles);
        }

        [Fact]
        public void AHitAfterTheGraceExplodesTheShipDropsThePowerUpAndBringsTheNext()
        {
            Level level = Playing(game);
            Quiet(level);
            Player ship = Ship(level);
            level.BonusLevel = Bonus.TWO_SHOT_DOUBLE;
            level.BonusShots = 100;
            // With the grace period over, an enemy shot at the ship's centre kills it and clears
            // the power-up to single fire with 0 shots.
            level.EnemyMissles.Add(new Missle { X = ship.X + 13, Y = ship.Y + 5 });
            Frames(level, 1);
            Assert.Equal(Player.STATUS_DEAD, ship.PLAYER_STATUS);
            Assert.Equal(Bonus.TWO_SHOT_SINGLE, level.BonusLevel);
            Assert.Equal(0, level.BonusShots);

            // A life is taken only on the 99th frame after the hit. The ship then restarts its
            // intro at Y 650, leaving 2 of the 3 lives.
            Frames(level, 98);
            Assert.Equal(3, level.LivesLeft);
            Frames(level, 1);
            Assert.Equal(2, level.LivesLeft);
            Assert.Equal(Player.STATUS_INTRO, ship.PLAYER_STATUS);
            Assert.Equal(650, ship.Y);
        }

        [Fact]
        public void TheShipIsSafeInItsGraceButNotFromBodyContactAfterIt()
        {
            Level level = Playing(game);
            Enemy bee = Quiet(level);
            Player ship = Ship(level);
            // A grace clock below the maximum lets the same shot pass without harm.
            ship.GraceClock = 10;
            level.EnemyMissles.Add(new Missle { X = ship.X + 13, Y = ship.Y + 5 });
            Frames(level, 1);
            Assert.Equal(Player.STATUS_PLAYING, ship.PLAYER_STATUS);

            level.EnemyMissles.Clear();
            ship.GraceClock = Player.MaxGraceClock;
            // A bee diving at angle 180 and placed 5 pixels above the ship hits it once the grace
            // period is over.
            bee.Mode = Enemy.MODE_ATTACKING;
            bee.Angle = 180;
            bee.X = ship.X;
            bee.Y = ship.Y - 5;
            Frames(level, 1);
            Assert.Equal(Player.STATUS_DEAD, ship.PLAYER_STATUS);
        }

        [Fact]
        public void ClearingAStageBlastsOffAndBuildsTheNextOne()
        {
            Level level = Playing(game);
            Quiet(level).Mode = Enemy.MODE_DEAD;
            Frames(level, 1);
            // The frame after the last enemy dies marks the stage complete, and the ship starts
            // rising above 570.
            Assert.Equal(Level.LEVEL_MODE_LEVEL_COMPLETE, level.LevelMode);
            Assert.True(Ship(level).Y < 570);

            // The blast-off ends in stage 2's intro, with the ship back at 650 and every enemy
            // waiting again.
            FramesWhile(level, () => level.LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE);
            Assert.Equal(Level.LEVEL_MODE_INTRO, level.LevelMode);
            Assert.Equal(2, Get<int>(level, "CurrentLevel"));
            Assert.Equal(650, Ship(level).Y);
            Assert.All(level.myBugs, e => Assert.Equal(Enemy.MODE_WAITING_IN_THE_WINGS, e.Mode));
        }

        [Fact]
        public void AStageEndsOnlyWithNoShotInFlightAndNoBonusShipOut()
        {
            Level level = Playing(game);
            Quiet(level).Mode = Enemy.MODE_DEAD;
            // A player shot still on screen holds the stage open. Within 20 frames it has gone and
            // the stage completes. An enemy shot or a flying bonus ship holds it open the same
            // way.
            Ship(level).Missles.Add(new Missle { X = 100, Y = 300 });
            Frames(level, 1);
            Assert.Equal(Level.LEVEL_MODE_PLAYING, level.LevelMode);
            Frames(level, 20);
            Assert.Equal(Level.LEVEL_MODE_LEVEL_COMPLETE, level.LevelMode);

            level = Playing(game);
            Quiet(level).Mode = Enemy.MODE_DEAD;
            level.EnemyMissles.Add(new Missle { X = 100, Y = 300 });
            Frames(level, 1);
            Assert.Equal(Level.LEVEL_MODE_PLAYING, level.LevelMode);

            level = Playing(game);
            Quiet(level).Mode = Enemy.MODE_DEAD;
            BonusShip(level).StartFlying();
            Frames(level, 1);
            Assert.Equal(Level.LEVEL_MODE_PLAYING, level.LevelMode);
        }

        [Fact]
        public void ChallengeStageHoldsFireTalliesHitsAndPaysTenTimesAtTheResults()
        {
            Level level = Playing(game, 3);
            Assert.True(Get<bool>(level, "LevelIsAChallengeLevel"));
            Assert.InRange(level.LevelPattern, Level.PATTERN_BONUS_1, Level.PATTERN_BONUS_3);
            level.LevelMode = Level.LEVEL_MODE_INTRO;
            // Stage 3 is a challenge stage. During its intro the rule text covers the point at x
            // 250, y 230.
            Color[] rule = Render(game.GraphicsDevice, level);
            Assert.NotEqual(Color.Black, rule[230 * 500 + 250]);
            level.LevelMode = Level.LEVEL_MODE_PLAYING;

            Enemy bee = Quiet(level);
            Set(level, "ChallengeLevelType", Level.CHALLENGE_TYPE_REGULAR);
            // On a challenge stage the backdated shot timer fires nothing, and a Space press under
            // the double power-up spends no bonus shots.
            Set(level, "TimeToNextEnemyShoot", DateTime.Now.AddSeconds(-1));
            Frames(level, 1);
            Assert.Empty(level.EnemyMissles);

            level.BonusLevel = Bonus.TWO_SHOT_DOUBLE;
            level.BonusShots = 200;
            Frames(level, 1, Keys.Space);
            Assert.Equal(200, level.BonusShots);
            // The missiles from that press are cleared so that only the shot placed by Shoot
            // counts.
            Ship(level).Missles.Clear();

            // A hit adds 15 to the challenge tally and nothing to the score. At the results screen
            // the tally is paid ten times, giving 150.
            Shoot(level, bee);
            Assert.Equal(15, Get<int>(level, "ChallengePoints"));
            Assert.Equal(0, level.Score);

            FramesWhile(level, () => level.LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE);
            Assert.Equal(Level.LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS, level.LevelMode);
            Assert.Equal(150, level.Score);
            Color[] pixels = Render(game.GraphicsDevice, level);
            Assert.True(Hooks.Any(pixels, 115, 130, 200, 30, c => c.R < 40 && c.G > 200 && c.B > 200), "CHALLENGE STAGE");
            Assert.True(Hooks.Any(pixels, 210, 300, 60, 30, c => c.R < 40 && c.G > 200 && c.B > 200), "points earned");

            // Backdating PauseUntil ends the results pause. The next frame builds stage 4, which
            // is not a challenge stage.
            Set(level, "PauseUntil", DateTime.Now.AddSeconds(-1));
            Frames(level, 1);
            Assert.Equal(4, Get<int>(level, "CurrentLevel"));
            Assert.False(Get<bool>(level, "LevelIsAChallengeLevel"));
        }

        [Fact]
        public void ChallengeTallyFollowsItsRuleAndANegativeTallyAddsNothing()
        {
            Level level = Playing(game, 3);
            Enemy target = Quiet(level);
            int[] rules = { Level.CHALLENGE_TYPE_BLUE_ONLY, Level.CHALLENGE_TYPE_NOT_BLUE, Level.CHALLENGE_TYPE_RED_ONLY, Level.CHALLENGE_TYPE_NOT_RED };
            // Tally change for each rule when a bee or a butterfly is hit, starting from 0 every
            // time.
            int[] forBee = { 50, -50, -50, 50 };
            int[] forButterfly = { -50, 50, 50, -50 };
            for (int i = 0; i < rules.Length; i++)
            {
                Set(level, "ChallengeLevelType", rules[i]);
                foreach (int type in new[] { Enemy.TYPE_BEE, Enemy.TYPE_BUTTERFLY })
                {
                    Set(level, "ChallengePoints", 0);
                    target.Type = type;
                    target.Mode = Enemy.MODE_IN_POSITION;
                    level.LevelMode = Level.LEVEL_MODE_PLAYING;
                    Frames(level, 1);
                    Shoot(level, target);
                    Assert.Equal(type == Enemy.TYPE_BEE ? forBee[i] : forButterfly[i], Get<int>(level, "ChallengePoints"));
                }
            }

            // The last round, a butterfly under NOT_RED, leaves the tally at -50. The results
            // screen then adds nothing, so the score stays 0.
            FramesWhile(level, () => level.LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE);
            Assert.Equal(Level.LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS, level.LevelMode);
            Assert.Equal(0, level.Score);
        }

        [Fact]
        public void ShootingTheBonusShipDropsAPassengerWhoseCatchGivesDoubleShots()
        {
            Level level = Playing(game);
            Quiet(level);
            Bonus bonus = BonusShip(level);
            Player ship = Ship(level);
            // Reaching 5000 points launches the bonus ship on the next frame.
            level.Score = 5000;
            Frames(level, 1);
            Assert.Equal(Bonus.STATUS_FLYING, bonus.BONUS_STATUS);

            bonus.X = 200;
            // A shot placed at X 260, Y 70, with the ship at X 200, hits it. After 12 frames of
            // exploding, its passenger starts to fall.
            ship.Missles.Add(new Missle { X = 260, Y = 70 });
            Frames(level, 1);
            Assert.Equal(Bonus.STATUS_EXPLODING, bonus.BONUS_STATUS);
            Frames(level, 12);
            Assert.Equal(Bonus.STATUS_FALLING, bonus.BONUS_STATUS);

            // Moving the ship under the passenger's X catches it, which gives double shots and 200
            // bonus shots.
            ship.X = (int)bonus.BenderX;
            FramesWhile(level, () => bonus.BONUS_STATUS == Bonus.STATUS_FALLING);
            Assert.Equal(Bonus.STATUS_NOT_ACTIVE, bonus.BONUS_STATUS);
            Assert.Equal(Bonus.TWO_SHOT_DOUBLE, level.BonusLevel);
            Assert.Equal(200, level.BonusShots);
        }

        [Fact]
        public void BonusShipComesAt5000ThenEvery12500()
        {
            Level level = Playing(game);
            Quiet(level);
            Bonus bonus = BonusShip(level);
            foreach (int threshold in new[] { 5000, 17500, 30000 })
            {
                // One point short of each threshold launches nothing, and the threshold itself
                // launches the ship: 5000, then every 12500 after that. The status is reset by
                // hand so the next threshold can be checked.
                level.Score = threshold - 1;
                Frames(level, 1);
                Assert.Equal(Bonus.STATUS_NOT_ACTIVE, bonus.BONUS_STATUS);
                level.Score = threshold;
                Frames(level, 1);
                Assert.Equal(Bonus.STATUS_FLYING, bonus.BONUS_STATUS);
                bonus.BONUS_STATUS = Bonus.STATUS_NOT_ACTIVE;
            }
        }

        [Fact]
        public void CatchesAlternateDoubleAndTripleShotsAndAdd200Each()
        {
            Level level = Playing(game);
            Quiet(level);
            Bonus bonus = BonusShip(level);
            Player ship = Ship(level);
            int[] expected = { Bonus.TWO_SHOT_DOUBLE, Bonus.TWO_SHOT_TRIPLE, Bonus.TWO_SHOT_DOUBLE };
            for (int i = 0; i < expected.Length; i++)
            {
                // Each round places a falling passenger right on the ship. Catches alternate
                // double and triple fire, and each adds 200 shots to those left.
                bonus.BONUS_STATUS = Bonus.STATUS_FALLING;
                bonus.BenderX = ship.X;
                bonus.BenderY = ship.Y;
                Frames(level, 1);
                Assert.Equal(expected[i], level.BonusLevel);
                Assert.Equal(200 * (i + 1), level.BonusShots);
            }
        }

        [Fact]
        public void HudShowsScoreStageSpareShipsAndBonusShots()
        {
            Level level = Playing(game);
            level.Score = 1230;
            level.BonusShots = 25;
            Color[] pixels = Render(game.GraphicsDevice, level);
            Func<Color, bool> grey = c => c.R > 150 && c.R == c.G && c.G == c.B;
            Assert.True(Hooks.Any(pixels, 10, 10, 150, 25, grey), "score");
            Assert.True(Hooks.Any(pixels, 330, 10, 150, 25, c => c.R < 40 && c.G > 100 && c.B > 100), "stage");
            // With the level's three lives, two spare ships are drawn in the bottom row, 34 pixels
            // apart, and the third slot is empty.
            Assert.True(grey(pixels[630 * 500 + 20]), "first spare ship");
            Assert.True(grey(pixels[630 * 500 + 54]), "second spare ship");
            Assert.False(grey(pixels[630 * 500 + 88]), "no third spare ship");
            // With 25 bonus shots, the row at y 628 is full yellow at x 302 and 312 and a dimmer
            // (127, 127, 0) at 322.
            Assert.Equal(new Color(255, 255, 0), pixels[628 * 500 + 302]);
            Assert.Equal(new Color(255, 255, 0), pixels[628 * 500 + 312]);
            Assert.Equal(new Color(127, 127, 0), pixels[628 * 500 + 322]);
        }
    }
}
