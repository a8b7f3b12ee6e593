/*
 * Runs a fixed-screen shooter one stage at a time: it builds an enemy formation, moves the player,
 * enemies, missiles and a bonus ship once per frame, settles hits and scoring, and draws the
 * playfield and HUD. Update drives a mode machine that goes from intro to playing to stage
 * complete, through a results screen on challenge stages, and back into LevelInit for the next
 * stage, or ends in game over. Only the playing mode calls MainGameUpdateLoop, which does all
 * per-frame work in a set order and removes flagged missiles only at its end. LevelInit replaces
 * myBugs and sets the grid geometry that GetHomeGridPosition turns into screen coordinates, while
 * MainGameUpdateLoop keeps reshaping that geometry every frame. Timers are DateTime.Now deadlines,
 * so every wait follows the wall clock rather than game time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Galaxxor
{
    /// <summary>
    /// Derives from GameComponent, but its Update takes a KeyboardState and is an overload, not an
    /// override of Update(GameTime), so the framework's component loop never runs it; the owner has
    /// to call Update and Draw itself each frame. Score, LivesLeft, BonusLevel, BonusShots,
    /// ShotsFired and NextBonusScore live across stages, because LevelInit resets only per-stage
    /// state and never touches them.
    /// </summary>
    public class Level : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// Values stored in EnemySpeedLevel by LevelInit for the enemies to read. Every pattern
        /// branch sets ENEMY_SPEED_SLOW except PATTERN_CLASSIC3_FAST, which sets ENEMY_SPEED_FAST.
        /// </summary>
        public const int ENEMY_SPEED_SLOW = 1;
        public const int ENEMY_SPEED_MEDIUM = 2;
        public const int ENEMY_SPEED_FAST = 3;

        /// <summary>
        /// Values of LevelMode. Update tests them one after another in a single call, so a mode set
        /// by an earlier test is acted on by a later test in the same call: reaching
        /// LEVEL_MODE_LEVEL_COMPLETE starts the blast-off that same frame, and
        /// LEVEL_MODE_LEVEL_COMPLETE_DONE runs LevelInit at once, which sets the mode back to
        /// LEVEL_MODE_INTRO. LEVEL_MODE_GAME_OVER_RETURN is final, since no test in Update leaves
        /// it.
        /// </summary>
        public const int LEVEL_MODE_INTRO = 1;
        public const int LEVEL_MODE_PLAYING = 2;
        public const int LEVEL_MODE_PLAYER_JUST_GOT_SHOT = 3;
        public const int LEVEL_MODE_LEVEL_COMPLETE = 4;
        public const int LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS = 5;
        public const int LEVEL_MODE_LEVEL_COMPLETE_DONE = 6;
        public const int LEVEL_MODE_GAME_OVER = 7;
        public const int LEVEL_MODE_GAME_OVER_RETURN = 8;

        /// <summary>
        /// Formation layouts known to LevelInit and GetHomeGridPosition. Ordinary stages draw one
        /// of the classic, H or eye layouts from the clock, and every fourth stage replaces that
        /// draw with one of the three bonus layouts.
        /// </summary>
        public const int PATTERN_CLASSIC1 = 1;
        public const int PATTERN_CLASSIC2 = 2;
        public const int PATTERN_CLASSIC3_FAST = 3;
        public const int PATTERN_H1 = 4;
        public const int PATTERN_H2 = 5;
        public const int PATTERN_H3 = 6;
        public const int PATTERN_H4 = 7;
        public const int PATTERN_H5 = 8;
        public const int PATTERN_EYE_IN_THE_SKY = 9;
        public const int PATTERN_BONUS_1 = 10;
        public const int PATTERN_BONUS_2 = 11;
        public const int PATTERN_BONUS_3 = 12;

        /// <summary>
        /// Scoring rules for a challenge stage. LevelInit reduces the current second modulo 6:
        /// results 2 to 5 pick the four typed rules and results 0 or 1 leave
        /// CHALLENGE_TYPE_REGULAR, so the regular rule comes up twice as often as any single typed
        /// one.
        /// </summary>
        public const int CHALLENGE_TYPE_REGULAR = 1;
        public const int CHALLENGE_TYPE_BLUE_ONLY = 2;
        public const int CHALLENGE_TYPE_NOT_BLUE = 3;
        public const int CHALLENGE_TYPE_RED_ONLY = 4;
        public const int CHALLENGE_TYPE_NOT_RED = 5;
        

        private Player myPlayer;
        private Bonus myBonus;
        /// <summary>
        /// Replaced by a new array in every LevelInit: 40 enemies for the classic and bonus
        /// layouts, 66 for the H layouts and 35 for the eye layout. Every slot is filled before
        /// play starts, and all loops in this class index every slot without a null check, so any
        /// new layout must fill its whole array.
        /// </summary>
        public Enemy[] myBugs = new Enemy[40];
        /// <summary>
        /// Horizontal limits for the player ship. They also bound the formation sway:
        /// MainGameUpdateLoop turns the sway around when grid column 9 of row 0 reaches PlayerMaxX
        /// or column 0 reaches PlayerMinX.
        /// </summary>
        private const int PlayerMinX = 15;
        private const int PlayerMaxX = 455;
        /// <summary>
        /// Formation geometry read by GetHomeGridPosition. LevelInit sets starting values, but
        /// MainGameUpdateLoop rewrites HomeGridCenterX every frame as 200 plus ZBreathing and, on
        /// breathing stages, both spacings, so those LevelInit values last only until the first
        /// playing frame. HomeGridCenterY is never changed after LevelInit.
        /// </summary>
        private int HomeGridCenterX;
        private int HomeGridCenterY;
        private float HomeGridSpacingX;
        private float HomeGridSpacingY;
        /// <summary>
        /// Stretch offsets for a breathing formation: each moves 0.1 per frame between about 0 and
        /// 10, and the bool beside it holds the direction. Vertical spacing becomes 30 plus
        /// YBreathing and horizontal spacing 35 plus XBreathing, so rows sit 30 to 40 pixels apart
        /// and columns 35 to 45.
        /// </summary>
        private float YBreathing;
        private bool YBreathingOut;
        private float XBreathing;
        private bool XBreathingOut;
        /// <summary>
        /// Sideways offset of the whole formation in pixels. It moves by one every fifth frame,
        /// counted by ZCycle, turns at the player limits as ZBreathingOut flips, and applies on
        /// every stage, breathing or not.
        /// </summary>
        private int ZBreathing;
        private int ZCycle;
        private bool ZBreathingOut;
        /// <summary>
        /// Spare ships beyond the one in play. A death with LivesLeft above zero spends one and
        /// respawns, and a death at zero ends the game, so a start of 3 gives the player four ships
        /// in all.
        /// </summary>
        public int LivesLeft;
        /// <summary>
        /// Frame counter that runs 0 to 100 and wraps; only advanced here and public for other code
        /// to read.
        /// </summary>
        public int FlapWingsAtHomeGrid;
        /// <summary>
        /// Counters of allowed player shots and of enemy hits. ShotsFired counts one per trigger
        /// press even when a double or triple missile goes out, and every 55th count swaps the
        /// firing sound.
        /// </summary>
        public int ShotsFired = 0;
        public int ShotsHitEnemy = 0;
        /// <summary>
        /// Bounds in milliseconds for the random gap between enemy shots, set by stage in
        /// LevelInit. The gap between dives reuses the same bounds, doubled.
        /// </summary>
        private int MillisecondsEnemyFireMin;
        private int MillisecondsEnemyFireMax;
        /// <summary>
        /// Wall-clock deadline for the next enemy shot; LevelInit sets it 5 seconds ahead so no
        /// enemy fires right at the start of a stage.
        /// </summary>
        private DateTime TimeToNextEnemyShoot;
        /// <summary>
        /// Enemy shots in flight. Nothing removes from this list mid-frame: code sets ToBeDeleted
        /// and the sweep near the end of MainGameUpdateLoop removes flagged missiles, so every
        /// check before that sweep still sees them.
        /// </summary>
        public List<Missle> EnemyMissles = new List<Missle>();
        private Texture2D EnemyMissle;
        /// <summary>
        /// Score that launches the next bonus ship. SetNextBonus makes it 5000 on the first call
        /// and adds 12500 after each launch, giving 5000, 17500, 30000 and so on.
        /// </summary>
        private int NextBonusScore;
        /// <summary>
        /// Flips on each caught bender, so catches alternate between the double and the triple
        /// shot, starting with the double.
        /// </summary>
        private bool TwoShot = false;
        /// <summary>
        /// Deadline for the next dive; it is only tested once AllBugsHaveReachedTheHomeGrid is
        /// true.
        /// </summary>
        private DateTime TimeToNextEnemyAttack;
        /// <summary>
        /// Becomes true once no enemy is waiting, in its intro or flying into position, and is
        /// cleared only by LevelInit, so after the formation first settles dives keep coming until
        /// the stage ends.
        /// </summary>
        private bool AllBugsHaveReachedTheHomeGrid;
        /// <summary>
        /// Frames counted by LevelIsActive after the stage is empty; LevelInit does not reset it.
        /// </summary>
        private int LevelIsCompleteDelay;
        /// <summary>
        /// One deadline shared by the intro text, the challenge results screen and the game-over
        /// wait. The intro and results modes set it on entry; entering game over does not, so that
        /// wait uses whatever deadline was set last.
        /// </summary>
        private DateTime PauseUntil;
        /// <summary>
        /// Stage number shown in the HUD. It picks the fire-rate band and whether a stage is a
        /// challenge stage, is passed to StartAttack, and is incremented by Update before each
        /// LevelInit after the first.
        /// </summary>
        private int CurrentLevel;
        private bool ZDown = false ;
        private bool XDown = false ;
        private bool CDown = false ;
        private bool VDown = false ;
        private bool BDown = false ;
        private bool NDown = false ;
        private bool MDown = false ;
        private bool COMMADown = false ;
        private bool PERIODDown = false ;
        private bool SLASHDown = false ;
        /// <summary>
        /// Latch for the fire key: set when Space fires and cleared once Space is up, so holding
        /// Space fires only one missile.
        /// </summary>
        private bool SPACEDown = false ;
        /// <summary>
        /// Latches for the pad's A, B, X and Y buttons, set and cleared the same way as SPACEDown.
        /// </summary>
        private bool GamePadADown = false ;
        private bool GamePadBDown = false ;
        private bool GamePadXDown = false ;
        private bool GamePadYDown = false ;
        /// <summary>
        /// Becomes true once no vulnerable enemy is left while invincible ones remain; from then on
        /// one invincible enemy is unlocked every 200 ms. LevelInit clears it.
        /// </summary>
        private bool InvStartToFade = false ;
        public bool SoundOn ;
        public int Score = 0;
        /// <summary>
        /// Current firepower as a Bonus constant and the shots left for it. A caught bender adds
        /// 200 shots, double and triple shots spend 3 and 5 outside challenge stages, and when the
        /// count reaches zero the firepower drops back to TWO_SHOT_SINGLE. Getting hit resets both.
        /// </summary>
        public int BonusLevel = 0;
        public int BonusShots = 0;
        /// <summary>
        /// Current stage mode, one of the LEVEL_MODE constants; public so the owner can see when
        /// the game is over.
        /// </summary>
        public int LevelMode;
        /// <summary>
        /// Whether the formation stretches; chosen with the layout in LevelInit and forced off on
        /// challenge stages.
        /// </summary>
        public bool LevelBreathing;
        /// <summary>
        /// Per-layout flags set in every LevelInit branch and public for other code; this class
        /// only writes them.
        /// </summary>
        public bool Wave1PauseUntilNextWave = false;
        public bool Wave2PauseUntilNextWave = false;
        public bool Wave3PauseUntilNextWave = false;
        public bool Wave4PauseUntilNextWave = false;
        public bool Wave5PauseUntilNextWave = false;
        public int EnemySpeedLevel { get; set; }
        public int LevelPattern { get; set; }
        /// <summary>
        /// Challenge stage state. ChallengePoints gathers the rule-based points for each hit during
        /// the stage and is paid into Score times ten at the end when it is not negative.
        /// </summary>
        private bool LevelIsAChallengeLevel = false ;
        private int ChallengeLevelType = 0 ;
        private int ChallengePoints = 0 ;
        /// <summary>
        /// Layout drawn for the previous stage. LevelInit keeps drawing until it gets a different
        /// one, so no two stages in a row draw the same layout; it records the drawn layout even
        /// when a bonus layout replaces it.
        /// </summary>
        private int LastLevelPattern = 0 ;
        /// <summary>
        /// Deadline for the next invincible-enemy unlock, pushed 200 ms ahead each time it passes.
        /// </summary>
        private DateTime InvWaitUntil;
        private SpriteFont hudFont;
        Texture2D ChallengeImage;
        private SoundEffect SoundThemeSong;
        private SoundEffect SoundFireMissle;
        private SoundEffect SoundCoin;
        private SoundEffect SoundKillEnemy;
        SoundEffect SoundLevelStart;
        SoundEffect SoundExplosion;
        SoundEffect SoundBlastOff;
        SoundEffect NotInvinceableAnymore;

        /// <summary>
        /// Builds the player and bonus ship, loads the HUD font, the enemy missile sprite and every
        /// sound, then starts the first stage. LevelInit has to run last, because it plays a sound
        /// and builds enemies that receive this Level. A StartLevel above 1 skips the theme song
        /// and the fixed first layout.
        /// </summary>
        public Level(Game game, int StartLevel, bool SetSoundOn)
            : base(game)
        {
            SoundOn = SetSoundOn;
            myPlayer = new Player(Game);
            myBonus = new Bonus(Game);

            // The bonus ship is given a reference back to this Level.
            myBonus.Init(this);
            hudFont = Game.Content.Load<SpriteFont>("SpriteFont1");

            // Three spare ships at the start of a game; later stages keep whatever is left.
            LivesLeft = 3;

            EnemyMissle = Game.Content.Load<Texture2D>("Sprites/EnemyMissle");
            CurrentLevel = StartLevel;

            // With NextBonusScore still 0 this first call sets the first bonus threshold to 5000.
            SetNextBonus();
            TwoShot = false;

            SoundThemeSong = Game.Content.Load<SoundEffect>("Audio/21fcaa_Galaga_Theme_Song");
            SoundFireMissle = Game.Content.Load<SoundEffect>("Audio/68c7aa_Galaga_Firing_Sound_Effect");
            SoundCoin = Game.Content.Load<SoundEffect>("Audio/499cb4_Galaga_Coin_Sound_Effect");
            SoundKillEnemy = Game.Content.Load<SoundEffect>("Audio/a5ea57_Galaga_Kill_Enemy_Sound_Effect");
            SoundLevelStart = Game.Content.Load<SoundEffect>("Audio/fd16ed_Galaga_Level_Start_Sound_Effect");

            SoundExplosion = Game.Content.Load<SoundEffect>("Audio/Explosion");
            SoundBlastOff = Game.Content.Load<SoundEffect>("Audio/Blast Off");
            NotInvinceableAnymore = Game.Content.Load<SoundEffect>("Audio/NotInvincibleAnymore");
            // Must follow every Content.Load above, since LevelInit may play SoundThemeSong or
            // SoundLevelStart straight away.
            LevelInit();
        }

        /// <summary>
        /// Resets per-stage state and builds the stage's enemies in a set order: timers, player,
        /// start sound, fire-rate band, layout draw, challenge setup, the enemy array and the
        /// breathing start values. The layout must be fixed before the array is built, because each
        /// layout branch creates its own array. Score, lives, firepower and the bonus threshold
        /// carry over from the stage before.
        /// </summary>
        private void LevelInit()
        {
            int PseudoRandom;
            bool Found;
            int Rand;

            LevelMode = LEVEL_MODE_INTRO;
            // The player is reset here; MainGameUpdateLoop then raises the ship 2 pixels a frame
            // while it is in STATUS_INTRO.
            myPlayer.InitPlayer();
            // No enemy may fire during the first 5 seconds of a stage.
            TimeToNextEnemyShoot = DateTime.Now.AddMilliseconds(5000);
            AllBugsHaveReachedTheHomeGrid = false;
            // The stage text shows for 3 seconds before Update switches to playing.
            PauseUntil = DateTime.Now.AddMilliseconds(3000);
            LevelMode = LEVEL_MODE_INTRO;
            InvStartToFade = false;

            if (SoundOn == true)
            {
                // The theme plays only on stage 1, and the level-start sound on every later stage.
                if (CurrentLevel == 1)
                {
                    SoundThemeSong.Play();
                }
                else
                {
                    SoundLevelStart.Play();
                }
            }

            // Fire-rate bands by stage: 3000 to 6000 ms up to stage 5, then a minimum of 0 with
            // the maximum falling from 3000 at stages 6 to 10 to 500 above stage 50. The gap is
            // drawn as Random.Next(max - min) + min, so stage 3 gives 3000 to 5999 ms and stage 12
            // gives 0 to 2499 ms.
            if (CurrentLevel <= 5)
            {
                MillisecondsEnemyFireMin = 3000;
                MillisecondsEnemyFireMax = 6000;
            }

            if ((CurrentLevel > 5) && (CurrentLevel <= 10))
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 3000;
            }

            if ((CurrentLevel > 10) && (CurrentLevel <= 20))
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 2500;
            }

            if ((CurrentLevel > 20) && (CurrentLevel <= 30))
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 2000;
            }

            if ((CurrentLevel > 30) && (CurrentLevel <= 40))
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 1500;
            }

            if ((CurrentLevel > 40) && (CurrentLevel <= 50))
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 1000;
            }

            if (CurrentLevel > 50)
            {
                MillisecondsEnemyFireMin = 0;
                MillisecondsEnemyFireMax = 500;
            }
            // Starting with the above "if's" and based on the level number, set up the timing
            //   that the enemies can shoot at you.

            PseudoRandom = 0;
            // The loop draws a layout from the clock and keeps going while the draw equals
            // LastLevelPattern, reading the clock again each pass until the millisecond lands in
            // another band. LastLevelPattern starts at 0, so the first stage of a game always
            // leaves after one pass.
            Found = false;
            Rand = 0;
            while (Found == false)
            {
                // Millisecond runs 0 to 999 and is cut into eight bands of about 125: for example
                // 400 falls in band 4, which selects PATTERN_H2.
                Rand = DateTime.Now.Millisecond;
                if (Rand <= 125) PseudoRandom = 1;
                if ((Rand > 125) && (Rand <= 250)) PseudoRandom = 2;
                if ((Rand > 250) && (Rand <= 375)) PseudoRandom = 3;
                if ((Rand > 375) && (Rand <= 500)) PseudoRandom = 4;
                if ((Rand > 500) && (Rand <= 625)) PseudoRandom = 5;
                if ((Rand > 625) && (Rand <= 750)) PseudoRandom = 6;
                if ((Rand > 750) && (Rand <= 875)) PseudoRandom = 7;
                if (Rand > 875) PseudoRandom = 8;
                // Pseudo Randomly pick a level that's a variation on the classic

                // Randomly pick one, unless we're on the first level this game
                if (CurrentLevel == 1) PseudoRandom = 1;

                // Each band sets a layout and whether it breathes: bands 3, 5 and 6 (H1, H3 and
                // H4) hold still and the others breathe.
                if (PseudoRandom == 1)
                {
                    LevelPattern = Level.PATTERN_CLASSIC1;
                    LevelBreathing = true;
                }
                if (PseudoRandom == 2)
                {
                    LevelPattern = Level.PATTERN_CLASSIC2;
                    LevelBreathing = true;
                }
                if (PseudoRandom == 3)
                {
                    LevelPattern = Level.PATTERN_H1;
                    LevelBreathing = false;
                }
                if (PseudoRandom == 4)
                {
                    LevelPattern = Level.PATTERN_H2;
                    LevelBreathing = true;
                }
                if (PseudoRandom == 5)
                {
                    LevelPattern = Level.PATTERN_H3;
                    LevelBreathing = false;
                }
                if (PseudoRandom == 6)
                {
                    LevelPattern = Level.PATTERN_H4;
                    LevelBreathing = false;
                }
                if (PseudoRandom == 7)
                {
                    LevelPattern = Level.PATTERN_H5;
                    LevelBreathing = true;
                }
                if (PseudoRandom == 8)
                {
                    LevelPattern = Level.PATTERN_EYE_IN_THE_SKY;
                    LevelBreathing = true;
                }

                if (LevelPattern != LastLevelPattern) Found = true;
            }
            // Stored before the challenge test below, so it holds the drawn layout even on a stage
            // where a bonus layout replaces it.
            LastLevelPattern = LevelPattern;

            LevelIsAChallengeLevel = false;
            // Challenge stages are those where CurrentLevel + 1 is a multiple of 4: stages 3, 7,
            // 11 and so on. The last millisecond drawn picks the bonus layout in thirds, for
            // example 700 selects PATTERN_BONUS_3.
            if (((CurrentLevel + 1) % 4) == 0)
            {
                if (Rand < 333) LevelPattern = Level.PATTERN_BONUS_1;
                if ((Rand >= 333) && (Rand < 666)) LevelPattern = Level.PATTERN_BONUS_2;
                if (Rand >= 666) LevelPattern = Level.PATTERN_BONUS_3;

                // Subtracting 6 until the value is 5 or less is the same as the second modulo 6:
                // second 47 becomes 5 and selects CHALLENGE_TYPE_NOT_RED.
                int ChallengeLevelType2 = DateTime.Now.Second;
                while (ChallengeLevelType2 > 5) ChallengeLevelType2 = ChallengeLevelType2 - 6;

                ChallengeLevelType = Level.CHALLENGE_TYPE_REGULAR;
                // The regular image is loaded first and replaced below only for types 2 to 5, so
                // ChallengeImage is always set on a challenge stage before Draw shows it during
                // the intro.
                ChallengeImage = Game.Content.Load<Texture2D>("Backgrounds/Challenge");

                if (ChallengeLevelType2 == 2) { ChallengeLevelType = Level.CHALLENGE_TYPE_BLUE_ONLY; ChallengeImage = Game.Content.Load<Texture2D>("Backgrounds/Only Shoot the Bees"); }
                if (ChallengeLevelType2 == 3) { ChallengeLevelType = Level.CHALLENGE_TYPE_NOT_BLUE; ChallengeImage = Game.Content.Load<Texture2D>("Backgrounds/Don't Shoot the Bees"); }
                if (ChallengeLevelType2 == 4) { ChallengeLevelType = Level.CHALLENGE_TYPE_RED_ONLY;  ChallengeImage = Game.Content.Load<Texture2D>("Backgrounds/Only Shoot the Butterflies");}
                if (ChallengeLevelType2 == 5) { ChallengeLevelType = Level.CHALLENGE_TYPE_NOT_RED;  ChallengeImage = Game.Content.Load<Texture2D>("Backgrounds/Don't Shoot the Butterflies");}

                // Challenge stages never stretch, whatever the drawn layout chose, and their
                // points restart at zero.
                LevelBreathing = false;
                LevelIsAChallengeLevel = true;
                ChallengePoints = 0 ;
            }

            // Classic layout: 40 enemies around a grid centred at (250, 150) with 35-pixel
            // spacing. Each enemy is constructed and then given this Level and four numbers
            // through Init; those calls are the whole per-enemy data for the layout, so changing a
            // formation means changing these calls.
            if (LevelPattern == Level.PATTERN_CLASSIC1)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 2, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // Same 40 Init calls and grid as PATTERN_CLASSIC1, with different wave flags and 16
            // enemies made invincible at the end of the branch.
            if (LevelPattern == Level.PATTERN_CLASSIC2)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 2, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = false;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;

                // Invincible enemies absorb player missiles without dying or scoring. Once every
                // vulnerable enemy is dead, MainGameUpdateLoop unlocks them one at a time every
                // 200 ms, so the stage can still be cleared.
                myBugs[0].SetInvincibility(true);
                myBugs[1].SetInvincibility(true);
                myBugs[8].SetInvincibility(true);
                myBugs[9].SetInvincibility(true);
                myBugs[10].SetInvincibility(true);
                myBugs[11].SetInvincibility(true);
                myBugs[18].SetInvincibility(true);
                myBugs[19].SetInvincibility(true);
                myBugs[20].SetInvincibility(true);
                myBugs[21].SetInvincibility(true);
                myBugs[26].SetInvincibility(true);
                myBugs[27].SetInvincibility(true);
                myBugs[28].SetInvincibility(true);
                myBugs[29].SetInvincibility(true);
                myBugs[34].SetInvincibility(true);
                myBugs[35].SetInvincibility(true);
            }

            // Same Init calls and grid as the classic layouts, but EnemySpeedLevel is
            // ENEMY_SPEED_FAST.
            if (LevelPattern == Level.PATTERN_CLASSIC3_FAST)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_FAST;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 2, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // H1 layout: 66 enemies around a grid centred at (250, 250) with 37-pixel spacing;
            // GetHomeGridPosition starts H rows five spacings above the centre instead of two.
            // This branch also links twenty enemies to others further down.
            if (LevelPattern == Level.PATTERN_H1)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[66];
                HomeGridCenterX = 250;
                HomeGridCenterY = 250;
                HomeGridSpacingX = 37;
                HomeGridSpacingY = 37;

                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 4, 0, 0, 2, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 3, 0, 1, 0, 0);

                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 2, 4, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 0, 3, 4, 2);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 2, 0, 6, 4, 3);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 2, 0, 7, 4, 1);

                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 3, 0, 8, 0, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 4, 0, 9, 2, 1);

                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 3, 1, 0, 0, 2);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 4, 1, 1, 2, 2);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 1, 2, 4, 4);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 2, 1, 7, 4, 5);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 4, 1, 8, 2, 3);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 3, 1, 9, 0, 3);

                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 4, 2, 0, 2, 4);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 3, 2, 1, 0, 4);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 3, 2, 8, 0, 5);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 4, 2, 9, 2, 5);

                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 3, 3, 0, 0, 6);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 4, 3, 1, 2, 6);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 4, 3, 8, 2, 7);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 3, 3, 9, 0, 7);

                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 4, 4, 0, 2, 8);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 3, 4, 1, 0, 8);

                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 3, 4, 8, 0, 9);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 4, 4, 9, 2, 9);

                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 1, 5, 0, 1, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 5, 1, 3, 0);

                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 1, 5, 2, 1, 1);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 5, 3, 3, 1);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 1, 5, 4, 1, 2);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 5, 5, 3, 2);

                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 1, 5, 6, 1, 3);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 5, 7, 3, 3);

                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 1, 5, 8, 1, 4);
                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 5, 9, 3, 4);

                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 2, 6, 0, 3, 5);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 1, 6, 1, 1, 5);

                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 2, 6, 2, 3, 6);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 1, 6, 3, 1, 6);

                myBugs[40] = new Enemy(Game);
                myBugs[40].Init(this, 2, 6, 4, 3, 7);
                myBugs[41] = new Enemy(Game);
                myBugs[41].Init(this, 1, 6, 5, 1, 7);

                myBugs[42] = new Enemy(Game);
                myBugs[42].Init(this, 2, 6, 6, 3, 8);
                myBugs[43] = new Enemy(Game);
                myBugs[43].Init(this, 1, 6, 7, 1, 8);

                myBugs[44] = new Enemy(Game);
                myBugs[44].Init(this, 2, 6, 8, 3, 9);
                myBugs[45] = new Enemy(Game);
                myBugs[45].Init(this, 1, 6, 9, 1, 9);

                myBugs[46] = new Enemy(Game);
                myBugs[46].Init(this, 3, 7, 0, 0, 10);
                myBugs[47] = new Enemy(Game);
                myBugs[47].Init(this, 4, 7, 1, 2, 10);
                myBugs[48] = new Enemy(Game);
                myBugs[48].Init(this, 4, 7, 8, 2, 11);
                myBugs[49] = new Enemy(Game);
                myBugs[49].Init(this, 3, 7, 9, 0, 11);

                myBugs[50] = new Enemy(Game);
                myBugs[50].Init(this, 4, 8, 0, 2, 12);
                myBugs[51] = new Enemy(Game);
                myBugs[51].Init(this, 3, 8, 1, 0, 12);
                myBugs[52] = new Enemy(Game);
                myBugs[52].Init(this, 3, 8, 8, 0, 13);
                myBugs[53] = new Enemy(Game);
                myBugs[53].Init(this, 4, 8, 9, 2, 13);

                myBugs[54] = new Enemy(Game);
                myBugs[54].Init(this, 3, 9, 0, 0, 14);
                myBugs[55] = new Enemy(Game);
                myBugs[55].Init(this, 4, 9, 1, 2, 14);
                myBugs[56] = new Enemy(Game);
                myBugs[56].Init(this, 4, 9, 8, 2, 15);
                myBugs[57] = new Enemy(Game);
                myBugs[57].Init(this, 3, 9, 9, 0, 15);

                myBugs[58] = new Enemy(Game);
                myBugs[58].Init(this, 4, 10, 0, 2, 16);
                myBugs[59] = new Enemy(Game);
                myBugs[59].Init(this, 3, 10, 1, 0, 16);
                myBugs[60] = new Enemy(Game);
                myBugs[60].Init(this, 3, 10, 8, 0, 17);
                myBugs[61] = new Enemy(Game);
                myBugs[61].Init(this, 4, 10, 9, 2, 17);

                myBugs[62] = new Enemy(Game);
                myBugs[62].Init(this, 3, 11, 0, 0, 9);
                myBugs[63] = new Enemy(Game);
                myBugs[63].Init(this, 4, 11, 1, 2, 9);
                myBugs[64] = new Enemy(Game);
                myBugs[64].Init(this, 4, 11, 8, 2, 10);
                myBugs[65] = new Enemy(Game);
                myBugs[65].Init(this, 3, 11, 9, 0, 10);

                // Each of these enemies gets another enemy in AttachedToTheLeftOf and only then
                // AttachInit, so the link must be set before AttachInit runs. Every link points
                // from a higher index to a lower one and every target is already built, since all
                // 66 slots are filled above.
                myBugs[24].AttachedToTheLeftOf = myBugs[1];
                myBugs[46].AttachedToTheLeftOf = myBugs[6];
                myBugs[49].AttachedToTheLeftOf = myBugs[8];
                myBugs[51].AttachedToTheLeftOf = myBugs[13];
                myBugs[52].AttachedToTheLeftOf = myBugs[15];
                myBugs[54].AttachedToTheLeftOf = myBugs[16];
                myBugs[57].AttachedToTheLeftOf = myBugs[18];
                myBugs[59].AttachedToTheLeftOf = myBugs[21];
                myBugs[60].AttachedToTheLeftOf = myBugs[23];
                myBugs[65].AttachedToTheLeftOf = myBugs[62];
                myBugs[24].AttachInit();
                myBugs[46].AttachInit();
                myBugs[49].AttachInit();
                myBugs[51].AttachInit();
                myBugs[52].AttachInit();
                myBugs[54].AttachInit();
                myBugs[57].AttachInit();
                myBugs[59].AttachInit();
                myBugs[60].AttachInit();
                myBugs[65].AttachInit();

                // Second group of ten links, assigned and initialised in the same order as the
                // first; no enemy is linked twice.
                myBugs[25].AttachedToTheLeftOf = myBugs[0];
                myBugs[47].AttachedToTheLeftOf = myBugs[7];
                myBugs[48].AttachedToTheLeftOf = myBugs[9];
                myBugs[50].AttachedToTheLeftOf = myBugs[12];
                myBugs[53].AttachedToTheLeftOf = myBugs[14];
                myBugs[55].AttachedToTheLeftOf = myBugs[17];
                myBugs[56].AttachedToTheLeftOf = myBugs[19];
                myBugs[58].AttachedToTheLeftOf = myBugs[20];
                myBugs[61].AttachedToTheLeftOf = myBugs[22];
                myBugs[64].AttachedToTheLeftOf = myBugs[63];
                myBugs[25].AttachInit();
                myBugs[47].AttachInit();
                myBugs[48].AttachInit();
                myBugs[50].AttachInit();
                myBugs[53].AttachInit();
                myBugs[55].AttachInit();
                myBugs[56].AttachInit();
                myBugs[58].AttachInit();
                myBugs[61].AttachInit();
                myBugs[64].AttachInit();

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // Same 66-enemy grid as PATTERN_H1 with its own Init numbers, no linked enemies and
            // different wave flags; this layout breathes.
            if (LevelPattern == Level.PATTERN_H2)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;

                myBugs = new Enemy[66];
                HomeGridCenterX = 250;
                HomeGridCenterY = 250;
                HomeGridSpacingX = 37;
                HomeGridSpacingY = 37;

                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 4, 0, 0, 1, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 3, 0, 1, 0, 0);

                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 2, 4, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 0, 3, 4, 2);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 2, 0, 6, 4, 3);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 2, 0, 7, 4, 1);

                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 3, 0, 8, 0, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 4, 0, 9, 1, 1);

                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 3, 1, 0, 0, 2);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 4, 1, 1, 1, 2);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 1, 2, 4, 4);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 2, 1, 7, 4, 5);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 4, 1, 8, 1, 3);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 3, 1, 9, 0, 3);

                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 4, 2, 0, 1, 4);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 3, 2, 1, 0, 4);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 3, 2, 8, 0, 5);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 4, 2, 9, 1, 5);

                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 3, 3, 0, 0, 6);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 4, 3, 1, 1, 6);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 4, 3, 8, 1, 7);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 3, 3, 9, 0, 7);

                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 4, 4, 0, 1, 8);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 3, 4, 1, 0, 8);

                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 3, 4, 8, 0, 9);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 4, 4, 9, 1, 9);

                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 1, 5, 0, 2, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 5, 1, 3, 0);
                
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 1, 5, 2, 2, 1);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 5, 3, 3, 1);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 1, 5, 4, 2, 2);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 5, 5, 3, 2);

                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 1, 5, 6, 2, 3);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 5, 7, 3, 3);

                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 1, 5, 8, 2, 4);
                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 5, 9, 3, 4);

                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 2, 6, 0, 3, 5);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 1, 6, 1, 2, 5);

                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 2, 6, 2, 3, 6);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 1, 6, 3, 2, 6);

                myBugs[40] = new Enemy(Game);
                myBugs[40].Init(this, 2, 6, 4, 3, 7);
                myBugs[41] = new Enemy(Game);
                myBugs[41].Init(this, 1, 6, 5, 2, 7);

                myBugs[42] = new Enemy(Game);
                myBugs[42].Init(this, 2, 6, 6, 3, 8);
                myBugs[43] = new Enemy(Game);
                myBugs[43].Init(this, 1, 6, 7, 2, 8);

                myBugs[44] = new Enemy(Game);
                myBugs[44].Init(this, 2, 6, 8, 3, 9);
                myBugs[45] = new Enemy(Game);
                myBugs[45].Init(this, 1, 6, 9, 2, 9);

                myBugs[46] = new Enemy(Game);
                myBugs[46].Init(this, 3, 7, 0, 0, 10);
                myBugs[47] = new Enemy(Game);
                myBugs[47].Init(this, 4, 7, 1, 1, 10);
                myBugs[48] = new Enemy(Game);
                myBugs[48].Init(this, 4, 7, 8, 1, 11);
                myBugs[49] = new Enemy(Game);
                myBugs[49].Init(this, 3, 7, 9, 0, 11);

                myBugs[50] = new Enemy(Game);
                myBugs[50].Init(this, 4, 8, 0, 1, 12);
                myBugs[51] = new Enemy(Game);
                myBugs[51].Init(this, 3, 8, 1, 0, 12);
                myBugs[52] = new Enemy(Game);
                myBugs[52].Init(this, 3, 8, 8, 0, 13);
                myBugs[53] = new Enemy(Game);
                myBugs[53].Init(this, 4, 8, 9, 1, 13);

                myBugs[54] = new Enemy(Game);
                myBugs[54].Init(this, 3, 9, 0, 0, 14);
                myBugs[55] = new Enemy(Game);
                myBugs[55].Init(this, 4, 9, 1, 1, 14);
                myBugs[56] = new Enemy(Game);
                myBugs[56].Init(this, 4, 9, 8, 1, 15);
                myBugs[57] = new Enemy(Game);
                myBugs[57].Init(this, 3, 9, 9, 0, 15);

                myBugs[58] = new Enemy(Game);
                myBugs[58].Init(this, 4, 10, 0, 1, 16);
                myBugs[59] = new Enemy(Game);
                myBugs[59].Init(this, 3, 10, 1, 0, 16);
                myBugs[60] = new Enemy(Game);
                myBugs[60].Init(this, 3, 10, 8, 0, 17);
                myBugs[61] = new Enemy(Game);
                myBugs[61].Init(this, 4, 10, 9, 1, 17);

                myBugs[62] = new Enemy(Game);
                myBugs[62].Init(this, 3, 11, 0, 0, 18);
                myBugs[63] = new Enemy(Game);
                myBugs[63].Init(this, 4, 11, 1, 1, 18);
                myBugs[64] = new Enemy(Game);
                myBugs[64].Init(this, 4, 11, 8, 1, 19);
                myBugs[65] = new Enemy(Game);
                myBugs[65].Init(this, 3, 11, 9, 0, 19);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = false;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // H3 layout on the same grid as the other H layouts, with its own Init numbers and
            // only the first wave flag set; this layout holds still.
            if (LevelPattern == Level.PATTERN_H3)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[66];
                HomeGridCenterX = 250;
                HomeGridCenterY = 250;
                HomeGridSpacingX = 37;
                HomeGridSpacingY = 37;

                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 2, 0, 0, 1, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 2, 0, 1, 1, 1);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 2, 1, 2);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 3, 0, 3, 1, 3);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 3, 0, 6, 1, 4);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 3, 0, 7, 1, 5);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 4, 0, 8, 1, 6);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 4, 0, 9, 1, 7);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 4, 1, 0, 1, 8);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 4, 1, 1, 1, 9);
                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 2, 1, 2, 1, 10);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 2, 1, 7, 1, 11);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 2, 1, 8, 1, 12);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 2, 1, 9, 2, 0);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 2, 0, 2, 1);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 2, 2, 1, 2, 2);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 2, 2, 8, 2, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 2, 9, 2, 4);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 0, 2, 5);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 1, 2, 6);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 3, 8, 2, 7);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 1, 3, 9, 2, 8);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 1, 4, 0, 2, 9);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 1, 4, 1, 2, 10);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 1, 4, 8, 2, 11);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 1, 4, 9, 2, 12);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 1, 5, 0, 3, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 1, 5, 1, 3, 1);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 3, 5, 2, 3, 2);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 3, 5, 3, 3, 3);
                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 1, 5, 4, 3, 4);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 3, 5, 5, 3, 5);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 3, 5, 6, 3, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 3, 5, 7, 3, 7);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 3, 5, 8, 3, 8);
                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 3, 5, 9, 3, 9);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 6, 0, 3, 10);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 6, 1, 3, 11);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 6, 2, 3, 12);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 6, 3, 4, 0);
                myBugs[40] = new Enemy(Game);
                myBugs[40].Init(this, 4, 6, 4, 4, 1);
                myBugs[41] = new Enemy(Game);
                myBugs[41].Init(this, 4, 6, 5, 4, 2);
                myBugs[42] = new Enemy(Game);
                myBugs[42].Init(this, 3, 6, 6, 4, 3);
                myBugs[43] = new Enemy(Game);
                myBugs[43].Init(this, 4, 6, 7, 4, 4);
                myBugs[44] = new Enemy(Game);
                myBugs[44].Init(this, 4, 6, 8, 4, 5);
                myBugs[45] = new Enemy(Game);
                myBugs[45].Init(this, 4, 6, 9, 4, 6);
                myBugs[46] = new Enemy(Game);
                myBugs[46].Init(this, 4, 7, 0, 4, 7);
                myBugs[47] = new Enemy(Game);
                myBugs[47].Init(this, 4, 7, 1, 4, 8);
                myBugs[48] = new Enemy(Game);
                myBugs[48].Init(this, 4, 7, 8, 4, 9);
                myBugs[49] = new Enemy(Game);
                myBugs[49].Init(this, 4, 7, 9, 4, 10);
                myBugs[50] = new Enemy(Game);
                myBugs[50].Init(this, 4, 8, 0, 4, 11);
                myBugs[51] = new Enemy(Game);
                myBugs[51].Init(this, 4, 8, 1, 4, 12);
                myBugs[52] = new Enemy(Game);
                myBugs[52].Init(this, 4, 8, 8, 5, 0);
                myBugs[53] = new Enemy(Game);
                myBugs[53].Init(this, 4, 8, 9, 5, 1);
                myBugs[54] = new Enemy(Game);
                myBugs[54].Init(this, 4, 9, 0, 5, 2);
                myBugs[55] = new Enemy(Game);
                myBugs[55].Init(this, 4, 9, 1, 5, 3);
                myBugs[56] = new Enemy(Game);
                myBugs[56].Init(this, 2, 9, 8, 5, 4);
                myBugs[57] = new Enemy(Game);
                myBugs[57].Init(this, 2, 9, 9, 5, 5);
                myBugs[58] = new Enemy(Game);
                myBugs[58].Init(this, 4, 10, 0, 5, 6);
                myBugs[59] = new Enemy(Game);
                myBugs[59].Init(this, 2, 10, 1, 5, 7);
                myBugs[60] = new Enemy(Game);
                myBugs[60].Init(this, 2, 10, 8, 5, 8);
                myBugs[61] = new Enemy(Game);
                myBugs[61].Init(this, 2, 10, 9, 5, 9);
                myBugs[62] = new Enemy(Game);
                myBugs[62].Init(this, 2, 11, 0, 5, 10);
                myBugs[63] = new Enemy(Game);
                myBugs[63].Init(this, 2, 11, 1, 5, 11);
                myBugs[64] = new Enemy(Game);
                myBugs[64].Init(this, 2, 11, 8, 5, 12);
                myBugs[65] = new Enemy(Game);
                myBugs[65].Init(this, 1, 11, 9, 0, 0);

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = false;
                Wave3PauseUntilNextWave = false;
                Wave4PauseUntilNextWave = false;
                Wave5PauseUntilNextWave = false;
            }

            // H4 layout on the same grid, with its own Init numbers and the same wave flags as H3;
            // it also holds still.
            if (LevelPattern == Level.PATTERN_H4)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[66];
                HomeGridCenterX = 250;
                HomeGridCenterY = 250;
                HomeGridSpacingX = 37;
                HomeGridSpacingY = 37;

                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 0, 0, 1, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 0, 1, 1, 1);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 2, 1, 2);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 0, 3, 1, 3);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 0, 6, 1, 4);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 4, 0, 7, 1, 5);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 0, 8, 1, 6);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 0, 9, 1, 7);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 1, 0, 1, 8);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 1, 1, 1, 9);
                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 1, 2, 1, 10);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 3, 1, 7, 1, 11);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 1, 8, 1, 12);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 1, 9, 2, 0);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 2, 0, 2, 1);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 2, 1, 2, 2);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 2, 8, 2, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 2, 9, 2, 4);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 4, 3, 0, 2, 5);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 1, 2, 6);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 1, 3, 8, 2, 7);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 1, 3, 9, 2, 8);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 1, 4, 0, 2, 9);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 1, 4, 1, 2, 10);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 3, 4, 8, 2, 11);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 1, 4, 9, 2, 12);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 5, 0, 3, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 5, 1, 3, 1);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 5, 2, 3, 2);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 5, 3, 3, 3);
                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 5, 4, 3, 4);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 4, 5, 5, 3, 5);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 5, 6, 3, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 5, 7, 3, 7);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 5, 8, 3, 8);
                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 5, 9, 3, 9);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 2, 6, 0, 3, 10);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 6, 1, 3, 11);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 2, 6, 2, 3, 12);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 1, 6, 3, 4, 0);
                myBugs[40] = new Enemy(Game);
                myBugs[40].Init(this, 1, 6, 4, 4, 1);
                myBugs[41] = new Enemy(Game);
                myBugs[41].Init(this, 1, 6, 5, 4, 2);
                myBugs[42] = new Enemy(Game);
                myBugs[42].Init(this, 1, 6, 6, 4, 3);
                myBugs[43] = new Enemy(Game);
                myBugs[43].Init(this, 1, 6, 7, 4, 4);
                myBugs[44] = new Enemy(Game);
                myBugs[44].Init(this, 4, 6, 8, 4, 5);
                myBugs[45] = new Enemy(Game);
                myBugs[45].Init(this, 1, 6, 9, 4, 6);
                myBugs[46] = new Enemy(Game);
                myBugs[46].Init(this, 1, 7, 0, 4, 7);
                myBugs[47] = new Enemy(Game);
                myBugs[47].Init(this, 1, 7, 1, 4, 8);
                myBugs[48] = new Enemy(Game);
                myBugs[48].Init(this, 1, 7, 8, 4, 9);
                myBugs[49] = new Enemy(Game);
                myBugs[49].Init(this, 1, 7, 9, 4, 10);
                myBugs[50] = new Enemy(Game);
                myBugs[50].Init(this, 3, 8, 0, 4, 11);
                myBugs[51] = new Enemy(Game);
                myBugs[51].Init(this, 1, 8, 1, 4, 12);
                myBugs[52] = new Enemy(Game);
                myBugs[52].Init(this, 1, 8, 8, 5, 0);
                myBugs[53] = new Enemy(Game);
                myBugs[53].Init(this, 1, 8, 9, 5, 1);
                myBugs[54] = new Enemy(Game);
                myBugs[54].Init(this, 1, 9, 0, 5, 2);
                myBugs[55] = new Enemy(Game);
                myBugs[55].Init(this, 1, 9, 1, 5, 3);
                myBugs[56] = new Enemy(Game);
                myBugs[56].Init(this, 1, 9, 8, 5, 4);
                myBugs[57] = new Enemy(Game);
                myBugs[57].Init(this, 4, 9, 9, 5, 5);
                myBugs[58] = new Enemy(Game);
                myBugs[58].Init(this, 1, 10, 0, 5, 6);
                myBugs[59] = new Enemy(Game);
                myBugs[59].Init(this, 1, 10, 1, 5, 7);
                myBugs[60] = new Enemy(Game);
                myBugs[60].Init(this, 1, 10, 8, 5, 8);
                myBugs[61] = new Enemy(Game);
                myBugs[61].Init(this, 1, 10, 9, 5, 9);
                myBugs[62] = new Enemy(Game);
                myBugs[62].Init(this, 1, 11, 0, 5, 10);
                myBugs[63] = new Enemy(Game);
                myBugs[63].Init(this, 3, 11, 1, 5, 11);
                myBugs[64] = new Enemy(Game);
                myBugs[64].Init(this, 1, 11, 8, 5, 12);
                myBugs[65] = new Enemy(Game);
                myBugs[65].Init(this, 1, 11, 9, 0, 0);

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = false;
                Wave3PauseUntilNextWave = false;
                Wave4PauseUntilNextWave = false;
                Wave5PauseUntilNextWave = false;
            }

            // H5 layout: a breathing H grid with its own Init numbers and 18 enemies made
            // invincible at the end of the branch.
            if (LevelPattern == Level.PATTERN_H5)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[66];
                HomeGridCenterX = 250;
                HomeGridCenterY = 250;
                HomeGridSpacingX = 37;
                HomeGridSpacingY = 37;

                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 2, 0, 0, 1, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 0, 1, 0, 0);

                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 2, 4, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 0, 3, 4, 2);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 2, 0, 6, 4, 3);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 2, 0, 7, 4, 1);

                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 0, 8, 0, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 2, 0, 9, 1, 1);

                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 1, 0, 0, 2);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 2, 1, 1, 1, 2);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 1, 2, 4, 4);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 2, 1, 7, 4, 5);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 2, 1, 8, 1, 3);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 1, 9, 0, 3);

                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 2, 2, 0, 1, 4);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 2, 1, 0, 4);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 2, 8, 0, 5);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 2, 2, 9, 1, 5);

                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 0, 0, 6);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 2, 3, 1, 1, 6);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 3, 8, 1, 7);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 1, 3, 9, 0, 7);

                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 4, 0, 1, 8);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 1, 4, 1, 0, 8);

                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 1, 4, 8, 0, 9);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 4, 9, 1, 9);

                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 1, 5, 0, 2, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 5, 1, 3, 0);

                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 1, 5, 2, 2, 1);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 5, 3, 3, 1);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 1, 5, 4, 2, 2);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 5, 5, 3, 2);

                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 1, 5, 6, 2, 3);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 5, 7, 3, 3);

                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 1, 5, 8, 2, 4);
                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 5, 9, 3, 4);

                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 2, 6, 0, 3, 5);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 1, 6, 1, 2, 5);

                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 2, 6, 2, 3, 6);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 1, 6, 3, 2, 6);

                myBugs[40] = new Enemy(Game);
                myBugs[40].Init(this, 2, 6, 4, 3, 7);
                myBugs[41] = new Enemy(Game);
                myBugs[41].Init(this, 1, 6, 5, 2, 7);

                myBugs[42] = new Enemy(Game);
                myBugs[42].Init(this, 2, 6, 6, 3, 8);
                myBugs[43] = new Enemy(Game);
                myBugs[43].Init(this, 1, 6, 7, 2, 8);

                myBugs[44] = new Enemy(Game);
                myBugs[44].Init(this, 2, 6, 8, 3, 9);
                myBugs[45] = new Enemy(Game);
                myBugs[45].Init(this, 1, 6, 9, 2, 9);

                myBugs[46] = new Enemy(Game);
                myBugs[46].Init(this, 1, 7, 0, 0, 10);
                myBugs[47] = new Enemy(Game);
                myBugs[47].Init(this, 2, 7, 1, 1, 10);
                myBugs[48] = new Enemy(Game);
                myBugs[48].Init(this, 2, 7, 8, 1, 11);
                myBugs[49] = new Enemy(Game);
                myBugs[49].Init(this, 1, 7, 9, 0, 11);

                myBugs[50] = new Enemy(Game);
                myBugs[50].Init(this, 2, 8, 0, 1, 12);
                myBugs[51] = new Enemy(Game);
                myBugs[51].Init(this, 1, 8, 1, 0, 12);
                myBugs[52] = new Enemy(Game);
                myBugs[52].Init(this, 1, 8, 8, 0, 13);
                myBugs[53] = new Enemy(Game);
                myBugs[53].Init(this, 2, 8, 9, 1, 13);

                myBugs[54] = new Enemy(Game);
                myBugs[54].Init(this, 1, 9, 0, 0, 14);
                myBugs[55] = new Enemy(Game);
                myBugs[55].Init(this, 2, 9, 1, 1, 14);
                myBugs[56] = new Enemy(Game);
                myBugs[56].Init(this, 2, 9, 8, 1, 15);
                myBugs[57] = new Enemy(Game);
                myBugs[57].Init(this, 1, 9, 9, 0, 15);

                myBugs[58] = new Enemy(Game);
                myBugs[58].Init(this, 2, 10, 0, 1, 16);
                myBugs[59] = new Enemy(Game);
                myBugs[59].Init(this, 1, 10, 1, 0, 16);
                myBugs[60] = new Enemy(Game);
                myBugs[60].Init(this, 1, 10, 8, 0, 17);
                myBugs[61] = new Enemy(Game);
                myBugs[61].Init(this, 2, 10, 9, 1, 17);

                myBugs[62] = new Enemy(Game);
                myBugs[62].Init(this, 1, 11, 0, 0, 18);
                myBugs[63] = new Enemy(Game);
                myBugs[63].Init(this, 2, 11, 1, 1, 18);
                myBugs[64] = new Enemy(Game);
                myBugs[64].Init(this, 2, 11, 8, 1, 19);
                myBugs[65] = new Enemy(Game);
                myBugs[65].Init(this, 1, 11, 9, 0, 19);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = false;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;

                // Same rule as in PATTERN_CLASSIC2: these enemies cannot be shot until the fade-in
                // in MainGameUpdateLoop unlocks them.
                myBugs[2].SetInvincibility(true);
                myBugs[3].SetInvincibility(true);
                myBugs[4].SetInvincibility(true);
                myBugs[5].SetInvincibility(true);
                myBugs[10].SetInvincibility(true);
                myBugs[11].SetInvincibility(true);
                myBugs[28].SetInvincibility(true);
                myBugs[29].SetInvincibility(true);
                myBugs[30].SetInvincibility(true);
                myBugs[31].SetInvincibility(true);
                myBugs[32].SetInvincibility(true);
                myBugs[33].SetInvincibility(true);
                myBugs[38].SetInvincibility(true);
                myBugs[39].SetInvincibility(true);
                myBugs[40].SetInvincibility(true);
                myBugs[41].SetInvincibility(true);
                myBugs[42].SetInvincibility(true);
                myBugs[43].SetInvincibility(true);
            }

            // Eye layout: 35 enemies around a grid centred at (250, 150) with 35-pixel spacing;
            // GetHomeGridPosition handles it like the H layouts, starting rows five spacings above
            // the centre.
            if (LevelPattern == Level.PATTERN_EYE_IN_THE_SKY)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[35];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 0, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 0, 0, 0, 1);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 0, 0, 0, 2);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 0, 0, 0, 3);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 0, 0, 0, 4);
                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 0, 0, 0, 5);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 0, 0, 0, 6);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 0, 0, 0, 7);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 0, 0, 0, 8);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 0, 0, 0, 9);
                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 0, 0, 0, 10);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 0, 0, 0, 11);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 0, 0, 0, 12);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 0, 0, 0, 13);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 0, 0, 0, 14);
                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 0, 0, 0, 15);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 0, 0, 0, 16);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 0, 0, 0, 17);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 0, 0, 0, 18);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 0, 0, 0, 19);
                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 1, 0, 0, 0, 20);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 1, 0, 0, 0, 21);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 1, 0, 0, 0, 22);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 1, 0, 0, 0, 23);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 1, 0, 0, 0, 24);
                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 1, 0, 0, 0, 25);

                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 0, 0, 1, 0);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 0, 0, 1, 1);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 0, 0, 1, 2);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 0, 0, 1, 3);
                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 0, 0, 1, 4);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 0, 0, 1, 5);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 0, 0, 1, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 0, 0, 1, 7);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 0, 0, 1, 8);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;

                // Every enemy whose Type is TYPE_BEE becomes invincible. This reads Type after
                // Init has run, so it must stay after the Init calls.
                for (int i = 0; i < myBugs.Length; i++)
                {
                    if (myBugs[i].Type == Enemy.TYPE_BEE) myBugs[i].SetInvincibility(true);
                }

                // Four enemies, picked by index, are then made shootable again.
                myBugs[19].SetInvincibility(false);
                myBugs[20].SetInvincibility(false);
                myBugs[6].SetInvincibility(false);
                myBugs[7].SetInvincibility(false);
            }
            // First challenge layout: the classic 40 Init calls and grid, with every wave flag
            // set.
            if (LevelPattern == Level.PATTERN_BONUS_1)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 2, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // Second challenge layout: the classic grid, but the first Init number varies across
            // each row instead of being uniform, and only the first wave flag is cleared.
            if (LevelPattern == Level.PATTERN_BONUS_2)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 2, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 3, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 2, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 3, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 2, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 3, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 2, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 3, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 1, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 3, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 1, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 3, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 1, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 3, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 1, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 2, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = false;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // Third challenge layout: the same Init calls and wave flags as PATTERN_CLASSIC1.
            if (LevelPattern == Level.PATTERN_BONUS_3)
            {
                EnemySpeedLevel = Level.ENEMY_SPEED_SLOW;
                myBugs = new Enemy[40];
                HomeGridCenterX = 250;
                HomeGridCenterY = 150;
                HomeGridSpacingX = 35;
                HomeGridSpacingY = 35;
                myBugs[0] = new Enemy(Game);
                myBugs[0].Init(this, 1, 4, 0, 0, 0);
                myBugs[1] = new Enemy(Game);
                myBugs[1].Init(this, 1, 4, 1, 1, 0);
                myBugs[2] = new Enemy(Game);
                myBugs[2].Init(this, 1, 4, 2, 2, 0);
                myBugs[3] = new Enemy(Game);
                myBugs[3].Init(this, 1, 4, 3, 3, 0);
                myBugs[4] = new Enemy(Game);
                myBugs[4].Init(this, 1, 4, 4, 4, 0);

                myBugs[5] = new Enemy(Game);
                myBugs[5].Init(this, 1, 4, 5, 0, 1);
                myBugs[6] = new Enemy(Game);
                myBugs[6].Init(this, 1, 4, 6, 1, 1);
                myBugs[7] = new Enemy(Game);
                myBugs[7].Init(this, 1, 4, 7, 2, 1);
                myBugs[8] = new Enemy(Game);
                myBugs[8].Init(this, 1, 4, 8, 3, 1);
                myBugs[9] = new Enemy(Game);
                myBugs[9].Init(this, 1, 4, 9, 4, 1);

                myBugs[10] = new Enemy(Game);
                myBugs[10].Init(this, 1, 3, 0, 0, 2);
                myBugs[11] = new Enemy(Game);
                myBugs[11].Init(this, 1, 3, 1, 1, 2);
                myBugs[12] = new Enemy(Game);
                myBugs[12].Init(this, 1, 3, 2, 2, 2);
                myBugs[13] = new Enemy(Game);
                myBugs[13].Init(this, 1, 3, 3, 3, 2);
                myBugs[14] = new Enemy(Game);
                myBugs[14].Init(this, 1, 3, 4, 4, 2);

                myBugs[15] = new Enemy(Game);
                myBugs[15].Init(this, 1, 3, 5, 0, 3);
                myBugs[16] = new Enemy(Game);
                myBugs[16].Init(this, 1, 3, 6, 1, 3);
                myBugs[17] = new Enemy(Game);
                myBugs[17].Init(this, 1, 3, 7, 2, 3);
                myBugs[18] = new Enemy(Game);
                myBugs[18].Init(this, 1, 3, 8, 3, 3);
                myBugs[19] = new Enemy(Game);
                myBugs[19].Init(this, 1, 3, 9, 4, 3);

                myBugs[20] = new Enemy(Game);
                myBugs[20].Init(this, 2, 2, 1, 0, 4);
                myBugs[21] = new Enemy(Game);
                myBugs[21].Init(this, 2, 2, 2, 1, 4);
                myBugs[22] = new Enemy(Game);
                myBugs[22].Init(this, 2, 2, 3, 2, 4);
                myBugs[23] = new Enemy(Game);
                myBugs[23].Init(this, 2, 2, 4, 3, 4);
                myBugs[24] = new Enemy(Game);
                myBugs[24].Init(this, 2, 2, 5, 4, 4);

                myBugs[25] = new Enemy(Game);
                myBugs[25].Init(this, 2, 2, 6, 0, 5);
                myBugs[26] = new Enemy(Game);
                myBugs[26].Init(this, 2, 2, 7, 1, 5);
                myBugs[27] = new Enemy(Game);
                myBugs[27].Init(this, 2, 2, 8, 2, 5);
                myBugs[28] = new Enemy(Game);
                myBugs[28].Init(this, 2, 1, 1, 3, 5);
                myBugs[29] = new Enemy(Game);
                myBugs[29].Init(this, 2, 1, 2, 4, 5);

                myBugs[30] = new Enemy(Game);
                myBugs[30].Init(this, 2, 1, 3, 0, 6);
                myBugs[31] = new Enemy(Game);
                myBugs[31].Init(this, 2, 1, 4, 1, 6);
                myBugs[32] = new Enemy(Game);
                myBugs[32].Init(this, 2, 1, 5, 2, 6);
                myBugs[33] = new Enemy(Game);
                myBugs[33].Init(this, 2, 1, 6, 3, 6);
                myBugs[34] = new Enemy(Game);
                myBugs[34].Init(this, 2, 1, 7, 4, 6);

                myBugs[35] = new Enemy(Game);
                myBugs[35].Init(this, 2, 1, 8, 0, 7);
                myBugs[36] = new Enemy(Game);
                myBugs[36].Init(this, 3, 0, 3, 1, 7);
                myBugs[37] = new Enemy(Game);
                myBugs[37].Init(this, 3, 0, 4, 2, 7);
                myBugs[38] = new Enemy(Game);
                myBugs[38].Init(this, 3, 0, 5, 3, 7);
                myBugs[39] = new Enemy(Game);
                myBugs[39].Init(this, 3, 0, 6, 4, 7);

                Wave1PauseUntilNextWave = true;
                Wave2PauseUntilNextWave = true;
                Wave3PauseUntilNextWave = true;
                Wave4PauseUntilNextWave = true;
                Wave5PauseUntilNextWave = true;
            }

            // Breathing starts fully stretched and heading out; on the first frame YBreathing and
            // XBreathing pass 10 and turn inward. ZBreathing restarts at zero on every stage,
            // while ZCycle keeps counting from the stage before.
            if (LevelBreathing == true)
            {
                YBreathing = 10;
                YBreathingOut = true;
                XBreathing = 10;
                XBreathingOut = true;
                ZBreathingOut = true;
            }
            ZBreathing = 0;
        }

        /// <summary>
        /// Adds nothing to GameComponent.Initialize; all setup is done by the constructor and
        /// LevelInit.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Advances the stage mode machine once per call. Intro waits on PauseUntil, playing runs
        /// MainGameUpdateLoop and checks for a cleared stage, complete flies the ship off the top,
        /// challenge stages then show results for 5 seconds, and done starts the next stage. Game
        /// over waits for PauseUntil and then settles in LEVEL_MODE_GAME_OVER_RETURN.
        /// </summary>
        public void Update(KeyboardState keyboardState)
        {
            if (LevelMode == Level.LEVEL_MODE_INTRO)
            {
                // The intro ends at the PauseUntil set by LevelInit, 3 seconds after the stage
                // began.
                if (DateTime.Now > PauseUntil)
                    LevelMode = Level.LEVEL_MODE_PLAYING;
            }

            if (LevelMode == Level.LEVEL_MODE_PLAYING)
            {
                MainGameUpdateLoop(keyboardState);
                if (LivesLeft < 0) LevelMode = Level.LEVEL_MODE_GAME_OVER;

                int i = 0;
                for (int y = 0; y < myBugs.Length; y++)
                {
                    // The stage is complete only when every enemy is dead and no shots remain
                    // in flight. The player must also be alive and the bonus ship hidden, so a
                    // flying bonus ship delays the end.
                    if (myBugs[y].Mode != Enemy.MODE_DEAD) i++;
                }

                // A player still rising in STATUS_INTRO after a respawn also holds the stage open
                // until the new ship is in play.
                if ((i == 0)
                && (myPlayer.Missles.Count == 0)
                && (EnemyMissles.Count == 0)
                && (myPlayer.PLAYER_STATUS == Player.STATUS_PLAYING)
                && (myBonus.BONUS_STATUS == Bonus.STATUS_NOT_ACTIVE))
                {
                    LevelMode = Level.LEVEL_MODE_LEVEL_COMPLETE;
                    if (SoundOn == true) SoundBlastOff.Play();
                }
            }

            if (LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE)
            {
                // BlastOff runs every frame until the ship is above Y = -100; only then is the
                // challenge payout made or the stage finished.
                myPlayer.BlastOff();
                if (myPlayer.Y < -100)
                {
                    if (LevelIsAChallengeLevel == true)
                    {
                        LevelMode = Level.LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS;
                        PauseUntil = DateTime.Now.AddMilliseconds(5000);
                        // Challenge points are paid times ten and only when not negative: three
                        // regular hits give 45 points and add 450, while a total of -50 adds
                        // nothing. The results screen then stays for 5 seconds.
                        if (ChallengePoints >= 0) Score += ChallengePoints * 10;
                        if (SoundOn == true) SoundCoin.Play();
                    }
                    else
                    {
                        LevelMode = Level.LEVEL_MODE_LEVEL_COMPLETE_DONE;
                    }
                }
            }

            // The results screen ends at the PauseUntil set when the payout was made.
            if (LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS)
            {
                if (DateTime.Now > PauseUntil)
                    LevelMode = Level.LEVEL_MODE_LEVEL_COMPLETE_DONE;
            }

            if (LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE_DONE)
            {
                // LevelInit sets LevelMode back to LEVEL_MODE_INTRO, so this mode lasts no frames
                // and the next stage's intro starts within the same Update.
                CurrentLevel++;
                LevelInit();
            }

            if (LevelMode == Level.LEVEL_MODE_GAME_OVER)
            {
                if (DateTime.Now > PauseUntil)
                    LevelMode = Level.LEVEL_MODE_GAME_OVER_RETURN;
            }
        }

        /// <summary>
        /// One frame of play in a set order: formation arrival check and movement, player movement
        /// and firing, enemy updates, enemy fire and dives, missile movement, hits on enemies,
        /// invincible fade-in, hits on the player, missile against missile, the bonus ship, removal
        /// of flagged missiles and player death. Hits only flag missiles through ToBeDeleted; the
        /// sweep near the end removes them, so a flagged missile still exists for the later checks
        /// of the same frame.
        /// </summary>
        public void MainGameUpdateLoop(KeyboardState keyboardState)
        {
            // Counts 0 to 100 and wraps back to 0.
            FlapWingsAtHomeGrid++;
            if (FlapWingsAtHomeGrid > 100) FlapWingsAtHomeGrid = 0;

            if (AllBugsHaveReachedTheHomeGrid == false)
            {
                int j = 0;
                for (int i = 0; i < myBugs.Length; i++)
                {
                    // Waiting, intro and homing ships count as still arriving. The grid is
                    // treated as settled only when no enemy is in any of them.
                    if (myBugs[i].Mode == Enemy.MODE_WAITING_IN_THE_WINGS) j++;
                    if (myBugs[i].Mode == Enemy.MODE_INTRO) j++;
                    if (myBugs[i].Mode == Enemy.MODE_FLYING_INTO_POSITION) j++;
                }
                if (j == 0)
                {
                    AllBugsHaveReachedTheHomeGrid = true;
                    // The first dive waits a fixed 5 seconds after the last enemy has arrived.
                    // This flag is never set back to false within a stage, so this check
                    // passes only once per LevelInit.
                    TimeToNextEnemyAttack = DateTime.Now.AddMilliseconds(5000);
                }
            }

            if (LevelBreathing == true)
            {
                // YBreathing and XBreathing step 0.1 per frame, so each half swing takes about 100
                // frames. Being floats stepped by 0.1, they turn once they pass 10 or 0 rather
                // than landing exactly on them.
                if (YBreathingOut == true)
                {
                    YBreathing = YBreathing + 0.1f;
                    if (YBreathing >= 10) YBreathingOut = false;
                }
                else
                {
                    YBreathing = YBreathing - 0.1f;
                    if (YBreathing <= 0) YBreathingOut = true;
                }
            }
            if (LevelBreathing == true)
            {
                if (XBreathingOut == true)
                {
                    XBreathing = XBreathing + 0.1f;
                    if (XBreathing >= 10) XBreathingOut = false;
                }
                else
                {
                    XBreathing = XBreathing - 0.1f;
                    if (XBreathing <= 0) XBreathingOut = true;
                }
            }

            // The sway moves one pixel every fifth frame and its limits are tested on row 0
            // through GetHomeGridPosition. With centre 200 and spacing 35, column 0 sits at 200 -
            // 157.5 = 42.5 and column 9 at 357.5, so the formation drifts right until ZBreathing
            // reaches about 98, putting column 9 at 455, and then turns back. Breathing changes
            // the spacing, so the real turning points move with it.
            ZCycle++;
            if (ZCycle == 5)
            {
                ZCycle = 0;
                if (ZBreathingOut == true)
                {
                    ZBreathing++;
                    Vector2 v2 = GetHomeGridPosition(9, 0);
                    if (v2.X >= PlayerMaxX) ZBreathingOut = false;
                }
                else
                {
                    ZBreathing--;
                    Vector2 v2 = GetHomeGridPosition(0, 0);
                    if (v2.X <= PlayerMinX) ZBreathingOut = true;
                }
            }
            // Bounce the home grid a little bit to the right and to the left
            HomeGridCenterX = 200 + ZBreathing;
            // On breathing stages the spacing is rebuilt each frame from the breathing offsets, so
            // the LevelInit spacing of 35 or 37 gives way to 35 to 45 across and 30 to 40 down.
            // Stages that hold still keep their LevelInit spacing.
            if (LevelBreathing == true)
            {
                HomeGridSpacingY = 30 + YBreathing;
                HomeGridSpacingX = 35 + XBreathing;
            }

            // After a spawn the ship climbs 2 pixels a frame and takes player control at Y = 570.
            if (myPlayer.PLAYER_STATUS == Player.STATUS_INTRO)
            {
                myPlayer.LifeActivity();
                myPlayer.Y = myPlayer.Y - 2;
                // The player switches to PLAYING only when Y lands exactly on 570. The Y value is
                // lowered by 2 each frame, so its parity must match 570 for this to trigger.
                if (myPlayer.Y == 570) myPlayer.PLAYER_STATUS = Player.STATUS_PLAYING;
            }

            if (myPlayer.PLAYER_STATUS == Player.STATUS_PLAYING)
            {
                myPlayer.LifeActivity();

                {
                    bool Moved = false;
                    // Any left input, including the slightest thumbstick tilt, moves a full 7
                    // pixels. The limit is tested before the step, so the ship can stop up to 6
                    // pixels past it: from X = 18 it moves to 11.
                    if (keyboardState.IsKeyDown(Keys.Left)) Moved = true;
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X < 0) Moved = true;
                    if (Moved == true)
                    {
                        if (myPlayer.X > PlayerMinX) myPlayer.X = myPlayer.X - 7;
                    }
                }

                {
                    bool Moved = false;
                    // Same rule to the right: from X = 452 the ship moves to 459.
                    if (keyboardState.IsKeyDown(Keys.Right)) Moved = true;
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > 0) Moved = true;
                    if (Moved == true)
                    {
                        if (myPlayer.X < PlayerMaxX) myPlayer.X = myPlayer.X + 7;
                    }
                }

                // Should we let the player shoot missles?
                {
                    bool PlayerCanShoot = false;

                    // Each source first clears its latch if released and is then tested for a
                    // fresh press, so a held key or button fires once. Keyboard and pad are both
                    // read every frame, and a press on either one fires.
                    CheckBottomRowStatus(keyboardState);
                    if (BottomRowButtonWasPressed(keyboardState) == true) PlayerCanShoot = true;
                    CheckGamePadButtons();
                    if (GamePadButtonWasPressed() == true) PlayerCanShoot = true;

                    if (PlayerCanShoot == true)
                    {
                        bool ShotAllowed = true;
                        int EnemiesLeft = 0;
                        // Counts every enemy that is not dead. The same count is used for stage
                        // completion in Update.
                        for (int i = 0; i < myBugs.Length; i++)
                        {
                            if (myBugs[i].Mode != Enemy.MODE_DEAD)
                                EnemiesLeft++;
                        }

                        // If the bonus ship is there, you can always shoot
                        if ((EnemiesLeft == 0) && (myBonus.BONUS_STATUS != Bonus.STATUS_FLYING)) 
                            ShotAllowed = false;

                        if (ShotAllowed == true)
                        {
                            // Every 55th allowed shot, such as the 55th and the 110th, plays the
                            // kill sound instead of the firing sound.
                            ShotsFired++;
                            if (SoundOn == true)
                            {
                                if (ShotsFired % 55 == 0)
                                {
                                    SoundKillEnemy.Play();
                                }
                                else
                                {
                                    // Pan is drawn from -0.5 to 0.499 and volume from 0.4 upward,
                                    // capped at 1.0. Any draw of 300 or more hits the cap, so
                                    // about 40 percent of shots play at full volume: a draw of 450
                                    // gives 0.9 + 0.4 = 1.3, capped to 1.0.
                                    Random r = new Random();
                                    float balance = r.Next(1000);
                                    balance /= 1000.0f;
                                    balance -= 0.5f;

                                    float volume = r.Next(500);
                                    volume /= 500.0f;
                                    volume += 0.4f;
                                    if (volume > 1.0f) volume = 1.0f;

                                    // Play takes volume, pitch and pan; a pitch of 0 keeps the
                                    // sound at its normal pitch.
                                    SoundFireMissle.Play(volume, 0f, balance);
                                }
                            }
                            // Firepower picks the missile pattern. Double and triple shots spend 3
                            // and 5 BonusShots, but challenge stages spend nothing. The tests rely
                            // on the order of the Bonus constants: any value at or above
                            // TWO_SHOT_TRIPLE fires the triple.
                            if (BonusLevel == Bonus.TWO_SHOT_SINGLE)
                            { 
                                myPlayer.FireMissle();
                            }
                            if (BonusLevel == Bonus.TWO_SHOT_DOUBLE)
                            {
                                myPlayer.FireDoubleMissle();
                                if (LevelIsAChallengeLevel == false) BonusShots -= 3;
                            }
                            if (BonusLevel >= Bonus.TWO_SHOT_TRIPLE)
                            {
                                myPlayer.FireTripleMissle();
                                if (LevelIsAChallengeLevel == false) BonusShots -= 5;
                            }
                            // The reset runs after the shot, so the last costly shot still fires
                            // in full. With 200 shots the double lasts 67 presses, since 66
                            // presses leave 2, and the triple lasts 40.
                            if (BonusLevel > Bonus.TWO_SHOT_SINGLE)
                            {
                                if (BonusShots <= 0)
                                {
                                    BonusShots = 0;
                                    BonusLevel = Bonus.TWO_SHOT_SINGLE;
                                }
                            }
                        }
                    }
                }
            }

            // Every enemy slot is updated each frame, whatever its mode.
            for (int i = 0; i < myBugs.Length; i++)
                myBugs[i].Update();

            // Challenge stages have no enemy fire at all.
            if (LevelIsAChallengeLevel == false)
            {
                if (DateTime.Now > TimeToNextEnemyShoot)
                {
                    int SpeedTimeout = 3;
                    Random rNumber = new Random();
                    // The next gap is drawn before a shooter is chosen, so the timer restarts even
                    // when no enemy can fire. With bounds 0 and 500 the next shot comes 0 to 499
                    // ms later.
                    SpeedTimeout = rNumber.Next(MillisecondsEnemyFireMax - MillisecondsEnemyFireMin) + MillisecondsEnemyFireMin;
                    TimeToNextEnemyShoot = DateTime.Now.AddMilliseconds(SpeedTimeout);

                    // Room for 100 shooters, more than the 66 enemies of the largest layout. z
                    // ends as the index of the last stored entry, or -1 when no enemy qualifies.
                    float[,] XYHolder = new float[100,2];
                    int z = -1;
                    int Holdi = 0;
                    for (int i = 0; i < myBugs.Length; i++)
                    {
                        // Only enemies in the intro, homing, in position or attacking can be the
                        // source of a shot. Enemies in any other mode never fire.
                        if ((myBugs[i].Mode == Enemy.MODE_INTRO) ||
                            (myBugs[i].Mode == Enemy.MODE_FLYING_INTO_POSITION) ||
                            (myBugs[i].Mode == Enemy.MODE_IN_POSITION) ||
                            (myBugs[i].Mode == Enemy.MODE_ATTACKING))
                        {
                            z++;
                            XYHolder[z, 0] = myBugs[i].X;
                            XYHolder[z, 1] = myBugs[i].Y;
                        }
                    }

                    if (z >= 0)
                    {
                        // One candidate is picked uniformly, and its missile starts 13 pixels
                        // right of and 20 pixels below the enemy's position.
                        Holdi = rNumber.Next(z + 1);
                        Missle m = new Missle();
                        m.X = (int)XYHolder[Holdi, 0] + 13;
                        m.Y = (int)XYHolder[Holdi, 1] + 20;
                        m.ToBeDeleted = false;
                        EnemyMissles.Add(m);
                    }
                }
            }

            // Dives use the fire bounds doubled, so up to stage 5 the next dive comes 6000 to
            // 11998 ms later. Each time the deadline passes at most one enemy is launched.
            if (AllBugsHaveReachedTheHomeGrid == true) // Time to do attack stuff...
            {
                if (DateTime.Now > TimeToNextEnemyAttack)
                {
                    int SpeedTimeout = 3;
                    Random rNumber = new Random();
                    SpeedTimeout = rNumber.Next(MillisecondsEnemyFireMax - MillisecondsEnemyFireMin) + MillisecondsEnemyFireMin;
                    SpeedTimeout = SpeedTimeout * 2; // The computer gets to be a slow shooter for the time being
                    TimeToNextEnemyAttack = DateTime.Now.AddMilliseconds(SpeedTimeout);

                    // Indexes of enemies eligible to dive, again with room for 100; the chosen
                    // index is passed to StartAttack with the stage number.
                    int[] BugsToLaunch = new int[100];
                    int z = -1;
                    int Holdi = 0;
                    for (int i = 0; i < myBugs.Length; i++)
                    {
                        // Only enemies in position are picked to start an attack. Every other mode
                        // is left alone.
                        if (myBugs[i].Mode == Enemy.MODE_IN_POSITION)
                        {
                            z++;
                            BugsToLaunch[z] = i;
                        }
                    }

                    if (z >= 0)
                    {
                        Holdi = rNumber.Next(z + 1);
                        myBugs[BugsToLaunch[Holdi]].StartAttack(CurrentLevel);
                    }
                }
            }

            foreach (Missle m in myPlayer.Missles)
            {
                // Missiles are reference objects, so they can be moved in place during foreach;
                // the list itself is not modified.
                m.Y = m.Y - 15;
                // Player missiles climb 15 pixels a frame and are flagged once above the top edge.
                if (m.Y < 0)
                {
                    m.ToBeDeleted = true;
                }
            }
            // Enemy missiles fall 5 pixels a frame, a third of the player missile speed, and are
            // flagged once below Y = 700.
            foreach (Missle m in EnemyMissles)
            {
                m.Y = m.Y + 5;
                if (m.Y > 700)
                {
                    m.ToBeDeleted = true;
                }
            }

            // A missile stops being tested once flagged, so it can hit at most one enemy, and when
            // two enemies overlap it the lower array index takes the hit. Missiles flagged for
            // leaving the top are skipped the same way.
            foreach (Missle m in myPlayer.Missles)
            {
                for (int i = 0; i < myBugs.Length; i++)
                {
                    if (myBugs[i].Mode != Enemy.MODE_DEAD)
                    {
                        if (m.ToBeDeleted == false)
                        {
                            Rectangle bb;
                            Rectangle mm;

                            bb = new Rectangle((int)myBugs[i].X, (int)myBugs[i].Y, Enemy.WIDTH, Enemy.HEIGHT);
                            mm = new Rectangle(m.X, m.Y, Missle.WIDTH, Missle.HEIGHT);

                            // Make the hit box a little smaller for the Bug
                            bb.X = bb.X + 4;
                            // For a 32 by 32 enemy the trimmed box is 24 by 24, starting 4 pixels
                            // in from each edge.
                            bb.Y = bb.Y + 4;
                            bb.Height = bb.Height - 8;
                            bb.Width = bb.Width - 8;

                            if (bb.Intersects(mm))
                            {
                                // An invincible enemy still stops the missile, with no score and
                                // no change to the enemy.
                                if (myBugs[i].Invincible == false)
                                {
									int ThisEnemyType;
									int EnemyMode;
                                    // Type and mode are read before EnemyHasBeenShot, so the score
                                    // uses the state the enemy had when hit, whatever that call
                                    // changes.
                                    ThisEnemyType = myBugs[i].Type;
                                    EnemyMode = myBugs[i].Mode;
                                    myBugs[i].EnemyHasBeenShot();
                                    // Counted for every kill, including challenge stages.
                                    ShotsHitEnemy++;
                                    m.ToBeDeleted = true;

                                    if (LevelIsAChallengeLevel == false)
                                    {
                                        // Hits in position use the lower point column and
                                        // every other mode uses the higher one. Bee, butterfly
                                        // and boss pay 50/80/150 against 100/160/400, and types
                                        // 5 to 7 pay 160 either way.
                                        if (EnemyMode == Enemy.MODE_IN_POSITION)
                                        {
                                            if (ThisEnemyType == Enemy.TYPE_BEE) Score += 50;
                                            if (ThisEnemyType == Enemy.TYPE_BUTTERFLY) Score += 80;
                                            if (ThisEnemyType == Enemy.TYPE_BOSS) Score += 150;
                                            if ((ThisEnemyType == 5) ||
                                                (ThisEnemyType == 6) ||
                                                (ThisEnemyType == 7))
                                            {
                                                Score += 160;
                                            }
                                        }
                                        else
                                        {
                                            if (ThisEnemyType == Enemy.TYPE_BEE) Score += 100;
                                            if (ThisEnemyType == Enemy.TYPE_BUTTERFLY) Score += 160;
                                            if (ThisEnemyType == Enemy.TYPE_BOSS) Score += 400;
                                            if ((ThisEnemyType == 5) ||
                                                (ThisEnemyType == 6) ||
                                                (ThisEnemyType == 7))
                                            {
                                                Score += 160;
                                            }
                                        }
                                    }
                                    else // Special Case for Challenge Level Type Count
                                    {
                                        // Regular challenge stages give 15 per hit, and typed
                                        // stages give 50 for a permitted target and take 50 for
                                        // any other. On a bees-only stage, ten bees and two
                                        // butterflies give 500 - 100 = 400 points, paid as 4000.
                                        if (ChallengeLevelType == Level.CHALLENGE_TYPE_REGULAR)
                                            ChallengePoints += 15;
                                        if (ChallengeLevelType == Level.CHALLENGE_TYPE_BLUE_ONLY)
                                            if (myBugs[i].Type == Enemy.TYPE_BEE) ChallengePoints += 50; else ChallengePoints -= 50;
                                        if (ChallengeLevelType == Level.CHALLENGE_TYPE_NOT_BLUE)
                                            if (myBugs[i].Type == Enemy.TYPE_BEE) ChallengePoints -= 50; else ChallengePoints += 50;
                                        if (ChallengeLevelType == Level.CHALLENGE_TYPE_RED_ONLY)
                                            if (myBugs[i].Type == Enemy.TYPE_BUTTERFLY) ChallengePoints += 50; else ChallengePoints -= 50;
                                        if (ChallengeLevelType == Level.CHALLENGE_TYPE_NOT_RED)
                                            if (myBugs[i].Type == Enemy.TYPE_BUTTERFLY) ChallengePoints -= 50; else ChallengePoints += 50;
                                    }
                                }
                                else
                                {
                                    m.ToBeDeleted = true;
                                }
                            }
                        }
                    }
                }
            }

            // Live enemies split by invincibility, used to decide when the fade-in starts.
            int NumberOfVulnerableEnemiesLeft = 0 ;
            int NumberOfInvincibleEnemiesLeft = 0 ;
            for (int i = 0; i < myBugs.Length; i++)
            {
                if (myBugs[i].Mode != Enemy.MODE_DEAD)
                {
                    if (myBugs[i].Invincible == true)
                    {
                        NumberOfInvincibleEnemiesLeft++;
                    }
                    else
                    {
                        NumberOfVulnerableEnemiesLeft++;
                    }
                }
            }

            // The fade-in starts once, when the last vulnerable enemy is gone and invincible ones
            // remain; the first unlock comes 200 ms later.
            if (InvStartToFade == false)
            {
                if (NumberOfVulnerableEnemiesLeft == 0) // Fade the invincible ones in...
                {
                    if (NumberOfInvincibleEnemiesLeft > 0)
                    {
                        InvStartToFade = true;
                        InvWaitUntil = DateTime.Now.AddMilliseconds(200);
                    }
                }
            }

            if (InvStartToFade == true)
            {
                // Every 200 ms one invincible enemy loses invincibility. The pick starts at the
                // first invincible enemy in the array and moves to a later one only if that one is
                // both left of and above the current pick: from (100, 50), an enemy at (80, 40) is
                // taken but one at (80, 60) is not.
                if (DateTime.Now > InvWaitUntil)
                {
                    InvWaitUntil = DateTime.Now.AddMilliseconds(200);
                    int LeftMostInvincibleEnemy = -1;
                    for (int i = 0; i < myBugs.Length; i++)
                    {
                        if (myBugs[i].Invincible == true)
                        {
                            if (LeftMostInvincibleEnemy == -1) LeftMostInvincibleEnemy = i;
                            if (myBugs[i].X < myBugs[LeftMostInvincibleEnemy].X)
                            {
                                if (myBugs[i].Y < myBugs[LeftMostInvincibleEnemy].Y) LeftMostInvincibleEnemy = i;
                            }
                        }
                    }
                    if (LeftMostInvincibleEnemy != -1)
                    {
                        // Once unlocked, the enemy counts as vulnerable from the next frame and
                        // can be shot normally.
                        myBugs[LeftMostInvincibleEnemy].SetInvincibility(false);
                        if (SoundOn == true)
                        {
                            Random r = new Random();
                            float balance = r.Next(1000);
                            balance /= 1000.0f;
                            balance -= 0.5f;

                            float volume = r.Next(100);
                            volume /= 100.0f;
                            volume += 0.05f;
                            if (volume > 1.0f) volume = 1.0f;

                            NotInvinceableAnymore.Play(0.5f, 0f, balance);
                        }
                    }
                }
            }

            // Did the enemy hit us?
            if (myPlayer.PLAYER_STATUS == Player.STATUS_PLAYING)
            {
                // Collisions with the player are tested only while GraceClock equals
                // MaxGraceClock. Any other value makes the player immune to shots and enemy
                // contact.
                if (myPlayer.GraceClock == Player.MaxGraceClock)
                {
                    foreach (Missle m in EnemyMissles)
                    {
                        // SprPlayer = 32x32
                        Rectangle pp;
                        Rectangle mm;
                        bool Hit;
                        // The player is tested with two boxes, a wide low one and a narrow tall
                        // one, forming a cross; a hit in either counts. For a 32 by 32 ship they
                        // are 28 by 16 starting at (2, 16) and 12 by 28 starting at (10, 2),
                        // relative to the ship's corner.
                        pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                        mm = new Rectangle(m.X, m.Y, Missle.WIDTH, Missle.HEIGHT);
                        Hit = false;

                        // Make the hit box a little smaller for the Player
                        pp.X = pp.X + 2;
                        pp.Y = pp.Y + 16;
                        pp.Height = pp.Height - 16;
                        pp.Width = pp.Width - 4;
                        if (pp.Intersects(mm)) Hit = true;

                        pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                        pp.X = pp.X + 10;
                        pp.Y = pp.Y + 2;
                        pp.Height = pp.Height - 4;
                        pp.Width = pp.Width - 20;
                        if (pp.Intersects(mm)) Hit = true;

                        if (Hit == true)
                        {
                            // A hit removes the missile, shoots the player and drops firepower
                            // back to the single shot with no stored shots.
                            m.ToBeDeleted = true;
                            myPlayer.PlayerHasBeenShot();
                            if (SoundOn == true) SoundExplosion.Play();
                            BonusLevel = Bonus.TWO_SHOT_SINGLE;
                            BonusShots = 0;
                        }
                    }
                }
            }

            if (myPlayer.PLAYER_STATUS == Player.STATUS_PLAYING)
            {
                if (myPlayer.GraceClock == Player.MaxGraceClock)
                {
                    // Touching a live enemy costs the ship the same way, using the same two player
                    // boxes against an enemy box trimmed 2 pixels on each side; the enemy itself
                    // is left unchanged here.
                    for (int i = 0; i < myBugs.Length; i++)
                    {
                        if (myBugs[i].Mode != Enemy.MODE_DEAD)
                        {
                            // SprPlayer 32x32
                            // SprBee 32x32
                            Rectangle pp;
                            Rectangle bb;
                            bool Hit;
                            pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                            bb = new Rectangle((int)myBugs[i].X, (int)myBugs[i].Y, Enemy.WIDTH, Enemy.HEIGHT);
                            Hit = false;

                            // Make the hit box a little smaller for the Bug and Player
                            pp.X = pp.X + 2;
                            pp.Y = pp.Y + 16;
                            pp.Height = pp.Height - 16;
                            pp.Width = pp.Width - 4;
                            bb.X = bb.X + 2;
                            bb.Y = bb.Y + 2;
                            bb.Height = bb.Height - 4;
                            bb.Width = bb.Width - 4;
                            if (pp.Intersects(bb)) Hit = true;

                            pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                            pp.X = pp.X + 10;
                            pp.Y = pp.Y + 2;
                            pp.Height = pp.Height - 4;
                            pp.Width = pp.Width - 20;
                            if (pp.Intersects(bb)) Hit = true;

                            if (Hit == true)
                            {
                                myPlayer.PlayerHasBeenShot();
                                if (SoundOn == true) SoundExplosion.Play();
                                BonusLevel = Bonus.TWO_SHOT_SINGLE;
                                BonusShots = 0;
                            }
                        }
                    }
                }
            }
            // Kill missles that hit each other
            foreach (Missle m in EnemyMissles)
            {
                // Each enemy missile is tested against each player missile with both boxes widened
                // 2 pixels on each side, so missiles up to 3 pixels apart still cancel. Flags
                // already set are not tested, so one missile can cancel several.
                foreach (Missle p in myPlayer.Missles)
                {
                    Rectangle mm;
                    Rectangle pp;

                    mm = new Rectangle(m.X, m.Y, Missle.WIDTH, Missle.HEIGHT);
                    pp = new Rectangle(p.X, p.Y, Missle.WIDTH, Missle.HEIGHT);

                    // Make the hit box a little bigger
                    mm.X = mm.X - 2;
                    mm.Width = mm.Width + 4;
                    pp.X = pp.X - 2;
                    pp.Width = pp.Width + 4;

                    if (mm.Intersects(pp))
                    {
                        p.ToBeDeleted = true;
                        m.ToBeDeleted = true;
                    }
                }
            }

            // Bonus ship
            if (Score >= NextBonusScore) // Start bonus ship
            {
                // The threshold moves up before the launch, so each threshold launches one ship:
                // reaching 5000 launches one and makes 17500 the next. If a ship is still out when
                // the score passes a threshold, the launch waits until it is inactive.
                if (myBonus.BONUS_STATUS == Bonus.STATUS_NOT_ACTIVE)
                {
                    SetNextBonus();
                    myBonus.StartFlying();
                }
            }
            if (myBonus.BONUS_STATUS == Bonus.STATUS_FLYING)
            {
                // The ship can be shot only while its X is between -65 and 435, at a fixed Y of
                // 25.
                if ((myBonus.X > -65) && ( myBonus.X < 435))
                {
                    foreach (Missle p in myPlayer.Missles)
                    {
                        if (p.ToBeDeleted == false)
                        {
                            // SprBonus 130x42
                            // SprPlayer / SprMissle 6x16
                            Rectangle bb;
                            Rectangle pp;
                            // For a 130 by 42 ship the trimmed box is 122 by 34, starting at X + 4
                            // and Y = 29.
                            bb = new Rectangle((int)myBonus.X, 25, Bonus.WIDTH, Bonus.HEIGHT);
                            pp = new Rectangle(p.X, p.Y, Missle.WIDTH, Missle.HEIGHT);

                            // Make the hit box a little smaller for the Bonus
                            bb.X = bb.X + 4;
                            bb.Y = bb.Y + 4;
                            bb.Height = bb.Height - 8;
                            bb.Width = bb.Width - 8;

                            if (bb.Intersects(pp))
                            {
                                myBonus.ShipWasShot();
                                p.ToBeDeleted = true;
                            }
                        }
                    }
                }
            }

            // While the bonus falls, any player not dead can catch the bender, tested with the
            // same two player boxes against an untrimmed bender box; no grace check applies here.
            if (myBonus.BONUS_STATUS == Bonus.STATUS_FALLING)
            {
                if (myPlayer.PLAYER_STATUS != Player.STATUS_DEAD)
                {
                    // Hit the player?
                    // sprPlayer = 32x32
                    // sprBonusBender = 51x30
                    Rectangle pp;
                    Rectangle bb;
                    bool Hit;
                    pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                    bb = new Rectangle((int)myBonus.BenderX, (int)myBonus.BenderY, Bonus.BENDER_WIDTH, Bonus.BENDER_HEIGHT);
                    Hit = false;

                    // Make the hit box a little smaller for the Player
                    pp.X = pp.X + 2;
                    pp.Y = pp.Y + 16;
                    pp.Height = pp.Height - 16;
                    pp.Width = pp.Width - 4;

                    if (pp.Intersects(bb)) Hit = true;

                    pp = new Rectangle(myPlayer.X, myPlayer.Y, Player.WIDTH, Player.HEIGHT);
                    pp.X = pp.X + 10;
                    pp.Y = pp.Y + 2;
                    pp.Height = pp.Height - 4;
                    pp.Width = pp.Width - 20;
                    if (pp.Intersects(bb)) Hit = true;

                    if (Hit == true)
                    {
                        // The first catch gives the double shot, the next the triple, and so on
                        // alternately; each catch adds 200 shots to any that remain and ends the
                        // bonus at once.
                        TwoShot = !TwoShot;
                        if (SoundOn == true) SoundCoin.Play();
                        if (TwoShot == true)
                            BonusLevel = Bonus.TWO_SHOT_DOUBLE;
                        else
                            BonusLevel = Bonus.TWO_SHOT_TRIPLE;
                        BonusShots = BonusShots + 200;
                        myBonus.BONUS_STATUS = Bonus.STATUS_NOT_ACTIVE;
                    }
                }
            }

            // Runs after the collision tests, so this frame's hits use the bonus ship's position
            // from the previous frame.
            myBonus.Update();
            // Remove fired missles that have gotten to the top of the screen
            bool SpriteIsDeleted = true;
            // Each pass walks the list, remembers the last flagged missile and removes it after
            // the walk, since a List cannot be changed inside foreach. Passes repeat until none is
            // flagged, so n flagged missiles take n + 1 passes.
            Missle NewSprite = new Missle();
            while (SpriteIsDeleted == true)
            {
                SpriteIsDeleted = false;
                foreach (Missle m in myPlayer.Missles)
                {
                    if (m.ToBeDeleted == true)
                    {
                        NewSprite = m;
                        SpriteIsDeleted = true;
                    }
                }
                if (SpriteIsDeleted == true) myPlayer.Missles.Remove(NewSprite);
            }

            // Same sweep for enemy missiles.
            SpriteIsDeleted = true;
            while (SpriteIsDeleted == true)
            {
                SpriteIsDeleted = false;
                foreach (Missle m in EnemyMissles)
                {
                    if (m.ToBeDeleted == true)
                    {
                        NewSprite = m;
                        SpriteIsDeleted = true;
                    }
                }
                if (SpriteIsDeleted == true) EnemyMissles.Remove(NewSprite);
            }

            // Deal with Player Death
            if (myPlayer.PLAYER_STATUS == Player.STATUS_DEAD)
            {
                // DeathActivity runs every frame while the player is dead and returns true once
                // the death has finished. A spare ship is then spent and the player reset, or with
                // none left the mode goes to game over.
                bool DeadAndOutOfTheScreen = myPlayer.DeathActivity();
                if (DeadAndOutOfTheScreen == true)
                {
                    if (LivesLeft > 0)
                    {
                        LivesLeft--;
                        myPlayer.InitPlayer();
                    }
                    else
                    {
                        LevelMode = Level.LEVEL_MODE_GAME_OVER;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the stage as active while any enemy or enemy missile remains. After that it
        /// reports active for 49 more calls and then returns false. The delay counter is never
        /// reset, so the delay happens only once.
        /// </summary>
        public bool LevelIsActive() // Return false if the level is done
        {
            bool IsActive = false;

            int BugsAlive = 0;
            for (int i = 0; i < myBugs.Length; i++)
            {
                if (myBugs[i].Mode != Enemy.MODE_DEAD) BugsAlive++;
            }

            if (BugsAlive > 0) IsActive = true;
            if (EnemyMissles.Count > 0) IsActive = true;
            if (IsActive == false)
            {
                LevelIsCompleteDelay++;
                if (LevelIsCompleteDelay < 50) IsActive = true; else IsActive = false;
            }
            return IsActive;
        }

        /// <summary>
        /// Draws the HUD first, then the intro or results text, the player, every enemy, the enemy
        /// missiles and the bonus ship; later draws appear over earlier ones. It only issues
        /// SpriteBatch calls, so it must run between the owner's Begin and End.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            DrawGameStats(spriteBatch);

            Vector2 v2 = new Vector2();
            if (LevelMode == Level.LEVEL_MODE_INTRO)
            {
                // Challenge stages show their rule image during the intro instead of the stage
                // number.
                if (LevelIsAChallengeLevel == true)
                {
                    v2.X = 115;
                    v2.Y = 170;
                    spriteBatch.Draw(ChallengeImage, v2, Color.White);
                }
                else
                {
                    v2.X = 190;
                    v2.Y = 200;
                    DrawShadowedString(hudFont, "STAGE " + CurrentLevel, v2, Color.Cyan, spriteBatch);
                }
            }

            if (LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE_SHOW_BONUS_POINTS)
            {
                v2.X = 115;
                v2.Y = 130;
                DrawShadowedString(hudFont, "CHALLENGE STAGE", v2, Color.Cyan, spriteBatch);
                v2.X = 185;
                v2.Y = 180;
                DrawShadowedString(hudFont, "RESULTS:", v2, Color.Cyan, spriteBatch);

                // The amount shown is ChallengePoints times ten, matching what Update added to
                // Score; a zero or negative total shows the no-bonus line.
                if (ChallengePoints <= 0)
                {
                    v2.X = 45;
                    v2.Y = 300;
                    DrawShadowedString(hudFont, "NO BONUS POINTS EARNED", v2, Color.Cyan, spriteBatch);
                }
                else
                {
                    v2.X = 210;
                    v2.Y = 300;
                    DrawShadowedString(hudFont, (ChallengePoints * 10).ToString(), v2, Color.Cyan, spriteBatch);
                    v2.X = 75;
                    v2.Y = 350;
                    DrawShadowedString(hudFont, "BONUS POINTS EARNED", v2, Color.Cyan, spriteBatch);
                }
            }

            bool DrawBonus = false;
            // Passed to Player.Draw and true only during the blast-off.
            if (LevelMode == Level.LEVEL_MODE_LEVEL_COMPLETE) DrawBonus = true; else DrawBonus = false;
            myPlayer.Draw(spriteBatch, LivesLeft, DrawBonus, BonusShots);

            for (int i = 0; i < myBugs.Length; i++)
                myBugs[i].Draw(spriteBatch);
            // Every enemy missile uses the one EnemyMissle texture, drawn at its top-left X and Y.
            Vector2 m = new Vector2();
            foreach (Missle x in EnemyMissles)
            {
                m.X = x.X;
                m.Y = x.Y;
                spriteBatch.Draw(EnemyMissle, m, Color.White);
            }
            // Drawn last, so the bonus ship appears over enemies and missiles.
            myBonus.Draw(spriteBatch);
        }
        
        /// <summary>
        /// Turns grid column X and row Y into screen coordinates. X is the centre minus 4.5
        /// spacings plus X spacings, so columns 0 to 9 sit evenly either side of the centre.
        /// Classic rows start two spacings above the centre and H and eye rows five. A layout with
        /// no branch below gets (0, 2).
        /// </summary>
        public Vector2 GetHomeGridPosition(int X, int Y)
        {
            Vector2 Position = new Vector2();
            Position.X = 0;
            Position.Y = 2;

            if (LevelPattern == Level.PATTERN_CLASSIC1)
            {
                // For centre (200, 150) and spacing 35, column 0 row 0 is (200 - 157.5, 150 - 70)
                // = (42.5, 80) and column 9 row 0 is (357.5, 80).
                Position.X = HomeGridCenterX - (HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY - (HomeGridSpacingY * 2f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_CLASSIC2)
            {
                Position.X = HomeGridCenterX - (HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY - (HomeGridSpacingY * 2f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_CLASSIC3_FAST)
            {
                Position.X = HomeGridCenterX - (HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY - (HomeGridSpacingY * 2f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern== PATTERN_H1)
            {
                Position.X = HomeGridCenterX-(HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                // For the H centre (200, 250) and spacing 37, row 0 sits at 250 - 185 = 65 and
                // each further row 37 pixels lower.
                Position.Y = HomeGridCenterY - (HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_H2)
            {
                Position.X = HomeGridCenterX-(HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y= HomeGridCenterY-(HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_H3)
            {
                Position.X = HomeGridCenterX-(HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY -(HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_H4)
            {
                Position.X = HomeGridCenterX -(HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY-(HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_H5)
            {
                Position.X = HomeGridCenterX -(HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY-(HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            if (LevelPattern == PATTERN_EYE_IN_THE_SKY)
            {
                Position.X = HomeGridCenterX - (HomeGridSpacingX * 4.5f) + (X * HomeGridSpacingX);
                Position.Y = HomeGridCenterY - (HomeGridSpacingY * 5f) + (Y * HomeGridSpacingY);
            }
            return Position;
        }

        /// <summary>
        /// Right-aligns the stage label by moving it 15 pixels left at two digits and 15 more at
        /// three, and draws the score at the top left.
        /// </summary>
        private void DrawGameStats(SpriteBatch spriteBatch)
        {
            Vector2 v2 = new Vector2();

            v2.X = 330;
            v2.Y = 10;
            if (CurrentLevel > 9) v2.X = 315;
            if (CurrentLevel > 99) v2.X = 300;
            DrawShadowedString(hudFont, "STAGE: " + CurrentLevel, v2, Color.DarkCyan, spriteBatch);

            v2.X = 10;
            v2.Y = 10;
            DrawShadowedString(hudFont, "SCORE: " + Score, v2, Color.LightGray, spriteBatch);

            if (LevelIsAChallengeLevel == true)
            {
                v2.X = 10;
                v2.Y = 40;
            }
        }

        /// <summary>
        /// Draws a black copy one pixel down and right first, then the coloured text over it,
        /// giving a drop shadow.
        /// </summary>
        private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color, SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }

        /// <summary>
        /// Clears the Space latch once the key is up; it must run before BottomRowButtonWasPressed
        /// in the same frame.
        /// </summary>
        private void CheckBottomRowStatus(KeyboardState keyboardState)
        {
            if (!keyboardState.IsKeyDown(Keys.Space)) { SPACEDown = false; }
        }

        /// <summary>
        /// True only on the first frame Space is down after a release; it then sets the latch.
        /// </summary>
        private bool BottomRowButtonWasPressed(KeyboardState keyboardState)
        {
            bool Pressed = false;
            if (keyboardState.IsKeyDown(Keys.Space) && SPACEDown == false) { SPACEDown = true; Pressed = true; }

            return Pressed;
        }

        /// <summary>
        /// Clears each pad button's latch once that button is released.
        /// </summary>
        private void CheckGamePadButtons()
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Released) GamePadADown = false;
            if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Released) GamePadBDown = false;
            if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Released) GamePadXDown = false;
            if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Released) GamePadYDown = false;
        }

        /// <summary>
        /// True when any of A, B, X or Y is newly pressed. Pressing several in the same frame still
        /// gives one true, and so one shot.
        /// </summary>
        private bool GamePadButtonWasPressed()
        {
            bool Pressed = false;
            if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed && GamePadADown == false) {GamePadADown = true; Pressed = true;}
            if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed && GamePadBDown == false) {GamePadBDown = true; Pressed = true;}
            if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed && GamePadXDown == false) {GamePadXDown = true; Pressed = true;}
            if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed && GamePadYDown == false) {GamePadYDown = true; Pressed = true;}

            return Pressed;
        }

        /// <summary>
        /// Adds 12500 after the first threshold of 5000, so launches come at 5000, 17500, 30000 and
        /// on.
        /// </summary>
        public void SetNextBonus() // Act like the original to get the bonus points
        {
            if (NextBonusScore == 0)
                NextBonusScore += 5000;
            else
                NextBonusScore += 12500;
        }


    }
}
