/*
 * Drives one enemy ship through its life frame by frame: waiting, a scripted entry flight,
 * steering back to its formation slot, holding there, diving in an attack, and exploding. Init
 * reads type, speed, formation slot, wave and start point from the owning Level. After that,
 * Update runs once per frame as a state machine keyed on Mode, and Draw renders either a
 * heading-dependent sprite cell or an explosion frame. All movement goes through Angle, in degrees
 * clockwise from straight up, with MoveForward stepping Speed pixels along it and
 * TurnLeft/TurnRight changing it. Ships share state through the Level's bug array (release checks
 * and one script that nudges its whole wave) and through leader references that followers copy.
 * Init must run first, AttachInit after the attachment properties are set, and StartAttack
 * launches a dive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Galaxxor
{
    /// <summary>
    /// The inherited Game reference is what the texture loads go through. Update() and
    /// Draw(SpriteBatch) take different parameters from the framework's Update(GameTime), so they
    /// are not overrides and the owning code calls them itself each frame.
    /// </summary>
    public class Enemy : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// Size of one sprite cell in the ship sheets. Draw places cell n at x = 2 + 34n, which is
        /// this width plus a 2-pixel gap per cell.
        /// </summary>
        public const int WIDTH = 32;
        public const int HEIGHT = 32;
        /// <summary>
        /// Only types 1 to 3 are named. The code also uses 4 for a boss that has been hit once, and
        /// 5 to 7 for bee variants picked in StartAttack, which are removed instead of returning
        /// after a dive.
        /// </summary>
        public const int TYPE_BEE = 1;
        public const int TYPE_BUTTERFLY = 2;
        public const int TYPE_BOSS = 3;

        /// <summary>
        /// A new ship sits at (-150, -150) facing up, outside the visible area, until Init gives it
        /// a start point. Init only overwrites the position for pattern and wave pairs its table
        /// lists.
        /// </summary>
        public Enemy(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
            Angle = 0;
            X = -150;
            Y = -150;
        }

        /// <summary>
        /// Normal progression is waiting, intro, flying into position, in position, then attacking
        /// and back to flying into position. Dead is reached from bonus intros, from dives by types
        /// 5 to 7, from EnemyHasBeenShot, or by copying a dead leader.
        /// </summary>
        public const int MODE_WAITING_IN_THE_WINGS = 1;
        public const int MODE_INTRO = 2;
        public const int MODE_FLYING_INTO_POSITION = 3;
        public const int MODE_IN_POSITION = 4;
        public const int MODE_ATTACKING = 5;
        public const int MODE_DEAD = 6;
        /// <summary>
        /// Frame counter for the current script. Init starts it at minus a per-ship delay, Update
        /// adds one per frame only in intro and attacking modes, StartAttack resets it to 0, and
        /// AttachInit copies it from a leader. Scripts test exact values with ==, so it must rise
        /// by exactly one per frame.
        /// </summary>
        int myClock;
        /// <summary>
        /// Dive script 1 to 6 chosen by StartAttack. Odd numbers open with right turns and even
        /// numbers are their mirror images, opening with left turns.
        /// </summary>
        int AttackPattern;

        /// <summary>
        /// The ship sheet is swapped by SetInvincibility, EnemyHasBeenShot and StartAttack when the
        /// ship's look changes. The explosion sheet is loaded once in Init.
        /// </summary>
        Texture2D myTexture;
        Texture2D myExplosion;
        /// <summary>
        /// Formation slot column and row, passed to Level.GetHomeGridPosition whenever the ship
        /// steers home or holds its place.
        /// </summary>
        int HomeGridX, HomeGridY;
        /// <summary>
        /// The wave picks the start point, entry script and release rule. The place within the wave
        /// sets the launch delay, splits some scripts by parity, and picks the dive script.
        /// </summary>
        int WaveNumber;
        int WavePosition;

        /// <summary>
        /// Read for the speed level, pattern, wave pause flags, formation grid, FlapWingsAtHomeGrid
        /// and the array of all ships. Everything beyond the constructor and properties needs it,
        /// so Init must run first.
        /// </summary>
        Level myLevel;

        /// <summary>
        /// Explosion frames already drawn after death. Draw advances it once per call and stops
        /// drawing at 8.
        /// </summary>
        private int DeathAnimation;

        /// <summary>
        /// Argument order puts the row, SetHomeGridY, before the column, SetHomeGridX. The ship is
        /// left waiting with a negative clock, so a whole wave can be initialised at once and
        /// released later by Update.
        /// </summary>
        public void Init(Level SetLevel, int SetType, int SetHomeGridY, int SetHomeGridX, int SetWaveNumber, int SetWavePosition)
        {
            myLevel = SetLevel;
            Type = SetType;
            HomeGridX = SetHomeGridX;
            HomeGridY = SetHomeGridY;

            WaveNumber = SetWaveNumber;
            WavePosition = SetWavePosition;

            // The speed level sets intro speed and launch spacing together. Ship k of a wave
            // starts at clock -8k, -6k or -5k and only moves once the clock reaches 0. Consecutive
            // ships therefore trail each other along the same path by 8 × 5 = 40, 6 × 7 = 42 or 5
            // × 9 = 45 pixels. A level matching none of the three leaves Speed and the clock as
            // they were.
            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_SLOW)
            {
                Speed = 5;
                myClock = -8 * WavePosition;
            }

            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_MEDIUM)
            {
                Speed = 7;
                myClock = -6 * WavePosition;
            }

            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_FAST)
            {
                Speed = 9;
                myClock = -5 * WavePosition;
            }

            // Start table: each pattern and wave pair gives an entry point, mostly about 50 pixels
            // past a screen edge, and a first heading (180 down, 90 right, 270 left, 245 mostly
            // left and a little down). All ships of a wave share the point, and the negative clock
            // keeps the later ones parked there. A wave the pattern does not list keeps whatever
            // X, Y and Angle the ship already had.
            if (myLevel.LevelPattern == Level.PATTERN_CLASSIC1)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 400;
                    Angle = 245;
                }
                if (WaveNumber == 1)
                {
                    X = 50;
                    Y = -50;
                    Angle = 165;
                }
                if (WaveNumber == 2)
                {
                    X = 550;
                    Y = 300;
                    Angle = 245;
                }
                if (WaveNumber == 3)
                {
                    X = 400;
                    Y = -50;
                    Angle = 200;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_CLASSIC2)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 300;
                    Angle = 270;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 350;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 550;
                    Y = 300;
                    Angle = 245;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 250;
                    Angle = 115;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_CLASSIC3_FAST)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 200;
                    Angle = 235;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 200;
                    Angle = 125;
                }
                if (WaveNumber == 2)
                {
                    X = 550;
                    Y = 300;
                    Angle = 245;
                }
                if (WaveNumber == 3)
                {
                    X = 400;
                    Y = -50;
                    Angle = 200;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_H1)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 450;
                    Angle = 245;
                }
                if (WaveNumber == 1)
                {
                    X = 50;
                    Y = -50;
                    Angle = 165;
                }
                if (WaveNumber == 2)
                {
                    X = 550;
                    Y = 350;
                    Angle = 245;
                }
                if (WaveNumber == 3)
                {
                    X = 400;
                    Y = -50;
                    Angle = 190;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_H2)
            {
                if (WaveNumber == 0)
                {
                    X = 525;
                    Y = 500;
                    Angle = 270;
                }
                if (WaveNumber == 1)
                {
                    X = -56;
                    Y = 500;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 300;
                    Y = -50;
                    Angle = 180;
                }
                if (WaveNumber == 3)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            // H3 and H4 use six waves, 0 to 5, and waves 1 to 5 enter from the left in rows 40
            // pixels apart.
            if (myLevel.LevelPattern == Level.PATTERN_H3)
            {
                if (WaveNumber == 0)
                {
                    X = 600;
                    Y = -50;
                    Angle = 225;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 320;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = -50;
                    Y = 360;
                    Angle = 90;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 400;
                    Angle = 90;
                }
                if (WaveNumber == 4)
                {
                    X = -50;
                    Y = 440;
                    Angle = 90;
                }
                if (WaveNumber == 5)
                {
                    X = -50;
                    Y = 480;
                    Angle = 90;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_H4)
            {
                if (WaveNumber == 0)
                {
                    X = 600;
                    Y = -50;
                    Angle = 225;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 270;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = -50;
                    Y = 310;
                    Angle = 90;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 350;
                    Angle = 90;
                }
                if (WaveNumber == 4)
                {
                    X = -50;
                    Y = 390;
                    Angle = 90;
                }
                if (WaveNumber == 5)
                {
                    X = -50;
                    Y = 430;
                    Angle = 90;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_H5)
            {
                if (WaveNumber == 0)
                {
                    X = 525;
                    Y = 500;
                    Angle = 270;
                }
                if (WaveNumber == 1)
                {
                    X = -56;
                    Y = 500;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 300;
                    Y = -50;
                    Angle = 180;
                }
                if (WaveNumber == 3)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
                if (WaveNumber == 4)
                {
                    X = 250;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_EYE_IN_THE_SKY)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 200;
                    Angle = 245;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 370;
                    Angle = 70;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_BONUS_1)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 200;
                    Angle = 245;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 400;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 500;
                    Y = 400;
                    Angle = 270;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 111;
                    Angle = 90;
                }
                if (WaveNumber == 4)
                {
                    X = 200;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_BONUS_2)
            {
                if (WaveNumber == 0)
                {
                    X = 532;
                    Y = 450;
                    Angle = 270;
                }
                if (WaveNumber == 1)
                {
                    X = -64;
                    Y = 450;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 550;
                    Y = 111;
                    Angle = 270;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 111;
                    Angle = 90;
                }
                if (WaveNumber == 4)
                {
                    X = 200;
                    Y = -50;
                    Angle = 180;
                }
            }

            if (myLevel.LevelPattern == Level.PATTERN_BONUS_3)
            {
                if (WaveNumber == 0)
                {
                    X = 550;
                    Y = 200;
                    Angle = 245;
                }
                if (WaveNumber == 1)
                {
                    X = -50;
                    Y = 400;
                    Angle = 90;
                }
                if (WaveNumber == 2)
                {
                    X = 500;
                    Y = 400;
                    Angle = 270;
                }
                if (WaveNumber == 3)
                {
                    X = -50;
                    Y = 111;
                    Angle = 90;
                }
                if (WaveNumber == 4)
                {
                    X = 200;
                    Y = -50;
                    Angle = 180;
                }
            }



            // The clock does not run in this mode, so the launch delay only starts counting once
            // Update releases the ship.
            Mode = MODE_WAITING_IN_THE_WINGS;

            // Type 4, the boss after one hit, also gets its sheet here. A type outside 1 to 4
            // leaves myTexture unchanged.
            if (Type == TYPE_BEE) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy1");
            if (Type == TYPE_BUTTERFLY) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy2");
            if (Type == TYPE_BOSS) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy3");
            if (Type == 4) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy4");
            myExplosion = Game.Content.Load<Texture2D>("Sprites/EnemyExplode");
        }

        /// <summary>
        /// Returns the script clock, which stays negative until the ship's launch delay has run
        /// out.
        /// </summary>
        public int GetMyClock()
        {
            return myClock;
        }

        /// <summary>
        /// Runs one frame. The mode blocks are separate ifs in order, so a change made in one block
        /// lets the later blocks run in the same frame. Release from waiting also ticks the clock,
        /// hand-over from the intro takes its first steering step, and arrival snaps onto the slot
        /// at once. A dive that ends in a return home starts steering on the next frame, because
        /// that block comes earlier.
        /// </summary>
        public void Update()
        {
            // Wave 0 is released at once. For wave k from 1 to 5, a false pause flag means it
            // waits for wave k-2 to settle (wave 1 does not wait at all); a true flag means it
            // waits for wave k-1. Each test can only set MODE_INTRO, so when several apply, the
            // first that passes releases the ship.
            if (Mode == MODE_WAITING_IN_THE_WINGS)
            {
                if (WaveNumber == 0) Mode = MODE_INTRO;
                if (WaveNumber == 1)
                {
                    if (myLevel.Wave1PauseUntilNextWave == false)
                    {
                        Mode = MODE_INTRO;
                    }
                    else
                    {
                        if (IsWaveInPosition(0)) Mode = MODE_INTRO;
                    }
                }
                if (WaveNumber == 2)
                {
                    if (myLevel.Wave2PauseUntilNextWave == false)
                    {
                        if (IsWaveInPosition(0)) Mode = MODE_INTRO;
                    }
                    else
                    {
                        if (IsWaveInPosition(1)) Mode = MODE_INTRO;
                    }
                }
                if (WaveNumber == 3)
                {
                    if (myLevel.Wave3PauseUntilNextWave == false)
                    {
                        if (IsWaveInPosition(1)) Mode = MODE_INTRO;
                    }
                    else
                    {
                        if (IsWaveInPosition(2)) Mode = MODE_INTRO;
                    }
                }
                if (WaveNumber == 4)
                {
                    if (myLevel.Wave4PauseUntilNextWave == false)
                    {
                        if (IsWaveInPosition(2)) Mode = MODE_INTRO;
                    }
                    else
                    {
                        if (IsWaveInPosition(3)) Mode = MODE_INTRO;
                    }
                }
                if (WaveNumber == 5)
                {
                    if (myLevel.Wave5PauseUntilNextWave == false)
                    {
                        if (IsWaveInPosition(3)) Mode = MODE_INTRO;
                    }
                    else
                    {
                        if (IsWaveInPosition(4)) Mode = MODE_INTRO;
                    }
                }


                // Patterns H3 and H4 override that rule. Every wave after the first waits only for
                // wave 0.
                if (myLevel.LevelPattern == Level.PATTERN_H3 || myLevel.LevelPattern == Level.PATTERN_H4)
                {
                    // This wave-0 test runs alongside the rule above for the same ship, and either
                    // one passing sets MODE_INTRO.
                    if (WaveNumber >= 1)
                    {
                        if (IsWaveInPosition(0)) Mode = MODE_INTRO;
                    }
                }
            }


            // The clock is frozen while waiting, steering home and holding, so each intro and dive
            // script sees only its own frame count. On the release frame the clock rises before
            // the script reads it, so a ship with no delay starts its script at clock 1.
            if ((Mode == MODE_INTRO) || (Mode == MODE_ATTACKING)) myClock++;

            // While its clock is still negative, a released ship neither turns nor moves, staying
            // exactly where Init put it.
            if ((Mode == MODE_INTRO) && (myClock >= 0))
            {
                // Attached ships skip the scripts and are positioned from their leader further
                // down.
                if ((AttachedToTheLeftOf == null) && (AttachedToTheRightOf == null))
                {
                    // Every entry script has the same shape: fixed-rate turns inside clock
                    // windows, one forward step per frame, and a hand-over at one exact clock
                    // value. Strict bounds mean boundary frames such as clock 30 and 60 are flown
                    // straight.
                    if (myLevel.LevelPattern == Level.PATTERN_CLASSIC1) 
                    {
                        if (WaveNumber == 0)
                        {
                            // From 245, the three windows turn the ship right about 60 degrees,
                            // left 58 and right 58 again, an S-shaped entry before steering home
                            // from clock 100.
                            if (myClock < 30) TurnRight(2);
                            if ((myClock > 30) && (myClock < 60)) TurnLeft(2);
                            if ((myClock > 60) && (myClock < 90)) TurnRight(2);
                            MoveForward();
                            if (myClock == 100) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 1)
                        {
                            // Wave 1 flies straight until clock 95, then turns left 4 degrees a
                            // frame for 154 frames, 616 degrees or about 1.7 laps.
                            if ((myClock > 95) && (myClock < 250)) TurnLeft(4);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 40) && (myClock < 100)) TurnRight(1);
                            MoveForward();
                            if (myClock == 100) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            // Turning right 5 degrees a frame over clocks 96 to 264 gives 845
                            // degrees, about two and a third loops.
                            if ((myClock > 95) && (myClock < 265)) TurnRight(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            // Clocks 106 to 114 turn right 9 × 10 = 90 degrees, changing a
                            // straight drop into a leftward run just before hand-over.
                            if ((myClock > 105) && (myClock < 115)) TurnRight(10);
                            MoveForward();
                            if (myClock == 115) Mode = MODE_FLYING_INTO_POSITION;
                        }


                        
                    }

                    if (myLevel.LevelPattern == Level.PATTERN_CLASSIC2)
                    {
                        if (WaveNumber == 0)
                        {
                            if ((myClock > 80) && (myClock < 250)) TurnLeft(4);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 80) && (myClock < 250)) TurnLeft(4);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 40) && (myClock < 100)) TurnRight(1);
                            MoveForward();
                            if (myClock == 100) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            if ((myClock > 40) && (myClock < 100)) TurnLeft(1);
                            MoveForward();
                            if (myClock == 100) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            // Wave 4 splits by place: even ships turn left and odd ones right, one
                            // degree a frame over clocks 56 to 114. That is 59 degrees each way,
                            // so a column falling straight down fans out to headings 121 and 239.
                            if ((myClock > 55) && (myClock < 115))
                            {
                                if (WavePosition % 2 == 0) TurnLeft(1);
                                else TurnRight(1);
                            }
                            MoveForward();
                            if (myClock == 115) Mode = MODE_FLYING_INTO_POSITION;
                        }

                    }

                    if (myLevel.LevelPattern == Level.PATTERN_CLASSIC3_FAST)
                    {
                        if (WaveNumber == 0)
                        {
                            // The fast variant turns 8 degrees a frame over clocks 26 to 79, 432
                            // degrees, a full loop plus 72. From 235 it ends heading 307 at
                            // hand-over.
                            if ((myClock > 25) && (myClock < 80)) TurnRight(8);
                            MoveForward();
                            if (myClock == 80) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 25) && (myClock < 80)) TurnLeft(8);
                            MoveForward();
                            if (myClock == 80) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 20) && (myClock < 60)) TurnRight(4);
                            MoveForward();
                            if (myClock == 60) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            if ((myClock > 50) && (myClock < 100)) TurnRight(5);
                            MoveForward();
                            if (myClock == 100) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 50) && (myClock < 60)) TurnRight(10);
                            MoveForward();
                            if (myClock == 60) Mode = MODE_FLYING_INTO_POSITION;
                        }

                    }

                    // H1 reuses the classic start points with longer scripts. Wave 0, for example,
                    // adds two more right-turn stretches of 5 degrees a frame, the second lasting
                    // 129 frames, before handing over at 310.
                    if (myLevel.LevelPattern == Level.PATTERN_H1)
                    {
                        if (WaveNumber == 0)
                        {
                            if (myClock < 30) TurnRight(2);
                            if ((myClock > 30) && (myClock < 60)) TurnLeft(2);
                            if ((myClock > 60) && (myClock < 90)) TurnRight(1);
                            if ((myClock > 90) && (myClock < 120)) TurnRight(5);
                            if ((myClock > 170) && (myClock < 300)) TurnRight(5);
                            if ((myClock > 300) && (myClock < 310)) TurnRight(1);
                            MoveForward();
                            if (myClock == 310) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 95) && (myClock < 200)) TurnLeft(4);
                            if ((myClock > 200) && (myClock < 250)) TurnLeft(2);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 40) && (myClock < 80)) TurnRight(1);
                            if ((myClock > 80) && (myClock < 120)) TurnRight(4);
                            if ((myClock > 150) && (myClock < 180)) TurnLeft(4);
                            if ((myClock > 180) && (myClock < 200)) TurnLeft(2);
                            MoveForward();
                            // The last turn window closes at clock 199, so this wave flies
                            // straight from 200 until hand-over at 215.
                            if (myClock == 215) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            if ((myClock > 95) && (myClock < 265)) TurnRight(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 55) && (myClock < 115))
                            {
                                if (WavePosition % 2 == 0) TurnLeft(1);
                                else TurnRight(1);
                            }
                            MoveForward();
                            if (myClock == 115) Mode = MODE_FLYING_INTO_POSITION;
                        }

                    }

                    if (myLevel.LevelPattern == Level.PATTERN_H2)
                    {
                        if (WaveNumber == 0)
                        {
                            // From 270, wave 0 turns right 44, 98 and 147 degrees over three
                            // windows, 289 in all. It ends near 199, down and slightly left, and
                            // flies straight from clock 150 to hand-over at 250.
                            if ((myClock > 5) && (myClock < 50)) TurnRight(1);
                            if ((myClock > 50) && (myClock < 100)) TurnRight(2);
                            if ((myClock > 100) && (myClock < 150)) TurnRight(3);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        // Mirror of wave 0: the same left turns from 90 end near 161.
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 5) && (myClock < 50)) TurnLeft(1);
                            if ((myClock > 50) && (myClock < 100)) TurnLeft(2);
                            if ((myClock > 100) && (myClock < 150)) TurnLeft(3);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 95) && (myClock < 265)) TurnLeft(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            if ((myClock > 95) && (myClock < 265)) TurnRight(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 55) && (myClock < 115))
                            {
                                if (WavePosition % 2 == 0) TurnLeft(1);
                                else TurnRight(1);
                            }
                            MoveForward();
                            if (myClock == 115) Mode = MODE_FLYING_INTO_POSITION;
                        }

                    }

                    if (myLevel.LevelPattern == Level.PATTERN_H3)
                    {
                        // Wave 0 starts above the right side heading 225, down and to the left,
                        // and flies straight until Y reaches 300. H4 wave 0 does the same.
                        if (WaveNumber == 0)
                        {
                            MoveForward();
                            if (Y >= 300) Mode = MODE_FLYING_INTO_POSITION;
                        }

                        // Pattern H3 waves 1 and beyond do not integrate motion. Position is
                        // recomputed each frame as a circle around (235,250), taking about 103
                        // frames per full turn once the clock passes 70. Before that, the ship
                        // sits 6 pixels further left for each frame remaining, so it slides in
                        // from the left.
                        if (WaveNumber >= 1)
                        {
                            int SlowDown = 70;
                            // Phase t advances (clock - 70) × 360 / 103 degrees, about 3.5 a
                            // frame. At clock 70 the heading from the centre is 180, straight
                            // down. At clock 173, t is 360, giving -180, which wraps back to 180
                            // after one full revolution.
                            float t = myClock - SlowDown; 
                            t *= 360;
                            t /= 103;
                            X = 235;
                            Y = 250;

                            t = 180 - t;
                            while (t < 0) t += 360;
                            Angle = (int)t;

                            // Before clock 70 the radial heading is held at 180 and the ship is
                            // pushed 6 pixels left for each frame still to go. At clock 60 it sits
                            // 60 pixels left of the circle's lowest point and closes the gap at 6
                            // pixels a frame.
                            if (myClock < SlowDown)
                            {
                                Angle = 180;
                                t = myClock;
                                while (t < SlowDown)
                                {
                                    X -= 6;
                                    t ++;
                                }
                                
                            }

                            // Stepping out from the centre puts the ship on a circle of 15 × Speed
                            // pixels for wave 1, growing by 8 steps per wave to 47 for wave 5,
                            // which is 75 to 235 pixels at Speed 5. The radial heading falls as
                            // the clock rises, so the ship circles anticlockwise on screen, and
                            // turning a quarter left of the radius points it along that travel.
                            if (WaveNumber == 1)
                            {
                                for (int i = 1; i <= 15; i++)
                                {
                                    MoveForward();
                                }
                                TurnLeft(90);
                            }
                            if (WaveNumber == 2)
                            {
                                for (int i = 1; i <= 23; i++)
                                {
                                    MoveForward();
                                }
                                TurnLeft(90);
                            }

                            if (WaveNumber == 3)
                            {
                                for (int i = 1; i <= 31; i++)
                                {
                                    MoveForward();
                                }
                                TurnLeft(90);
                            }
                            if (WaveNumber == 4)
                            {
                                for (int i = 1; i <= 39; i++)
                                {
                                    MoveForward();
                                }
                                TurnLeft(90);
                            }
                            if (WaveNumber == 5)
                            {
                                for (int i = 1; i <= 47; i++)
                                {
                                    MoveForward();
                                }
                                TurnLeft(90);
                            }
                        }
                    }

                    if (myLevel.LevelPattern == Level.PATTERN_H4)
                    {
                        if (WaveNumber == 0)
                        {
                            MoveForward();
                            if (Y >= 300) Mode = MODE_FLYING_INTO_POSITION;
                        }

                        if (WaveNumber >= 1)
                        {
                            // Pattern H4 alternates 3 and 4 degree turns, an average of 3.5 per
                            // frame, which gives a slowly drifting loop. The extra 1-pixel rise
                            // every 10 frames makes the loop creep upward.
                            if (myClock % 10 == 0) Y -= 1;
                            // Clocks 57 to 799 give 371 three-degree and 372 four-degree turns:
                            // 2601 degrees, a little over seven laps, before steering home at 800.
                            if ((myClock > 56) && (myClock < 800))
                            {
                                if (myClock % 2 == 0) TurnLeft(3);
                                else TurnLeft(4);
                            }



                            MoveForward();
                            if (myClock == 800) Mode = MODE_FLYING_INTO_POSITION;

                        }
                    }


                    if (myLevel.LevelPattern == Level.PATTERN_H5)
                    {
                        if (WaveNumber == 0)
                        {
                            if ((myClock > 5) && (myClock < 50)) TurnRight(1);
                            if ((myClock > 50) && (myClock < 100)) TurnRight(2);
                            if ((myClock > 100) && (myClock < 150)) TurnRight(3);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 5) && (myClock < 50)) TurnLeft(1);
                            if ((myClock > 50) && (myClock < 100)) TurnLeft(2);
                            if ((myClock > 100) && (myClock < 150)) TurnLeft(3);
                            MoveForward();
                            if (myClock == 250) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 2)
                        {
                            if ((myClock > 95) && (myClock < 265)) TurnLeft(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 3)
                        {
                            if ((myClock > 95) && (myClock < 265)) TurnRight(5);
                            MoveForward();
                            if (myClock == 265) Mode = MODE_FLYING_INTO_POSITION;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 55) && (myClock < 115))
                            {
                                if (WavePosition % 2 == 0) TurnLeft(1);
                                else TurnRight(1);
                            }
                            MoveForward();
                            if (myClock == 115) Mode = MODE_FLYING_INTO_POSITION;
                        }
                    }
                    if (myLevel.LevelPattern == Level.PATTERN_EYE_IN_THE_SKY)
                    {
                        if (WaveNumber == 0)
                        {
                            // From clock 43, wave 0 keeps turning right at a rate set by its
                            // heading: 4 degrees near straight up or down, tapering to 1 near left
                            // or right. The long slow stretches while moving sideways widen the
                            // loop. A heading of exactly 0 falls in no band, so no turn is made on
                            // that frame.
                            if (myClock >= 43)
                            {
                                if ((Angle > 180) && (Angle <= 202)) TurnRight(4);
                                if ((Angle > 202) && (Angle <= 225)) TurnRight(3);
                                if ((Angle > 225) && (Angle <= 230)) TurnRight(2);
                                if ((Angle > 230) && (Angle <= 270)) TurnRight(1);
                                if ((Angle > 270) && (Angle <= 310)) TurnRight(1);
                                if ((Angle > 310) && (Angle <= 315)) TurnRight(2);
                                if ((Angle > 315) && (Angle <= 337)) TurnRight(3);
                                if ((Angle > 337) && (Angle <= 360)) TurnRight(4);
                                if ((Angle > 0) && (Angle <= 22)) TurnRight(4);
                                if ((Angle > 22) && (Angle <= 45)) TurnRight(3);
                                if ((Angle > 45) && (Angle <= 50)) TurnRight(2);
                                if ((Angle > 50) && (Angle <= 90)) TurnRight(1);
                                if ((Angle > 90) && (Angle <= 130)) TurnRight(1);
                                if ((Angle > 130) && (Angle <= 135)) TurnRight(2);
                                if ((Angle > 135) && (Angle <= 157)) TurnRight(3);
                                if ((Angle > 157) && (Angle <= 180)) TurnRight(4);

                                
                            }
                            MoveForward();
                            // After clock 220, any wave-0 ship at or below Y 330 lifts every
                            // wave-0 ship, itself included, by one pixel. Each ship that passes
                            // the test adds its own lift, so the wave rises roughly one pixel per
                            // frame for each of its ships below the line.
                            if (myClock > 220)
                            {
                                if (Y >= 330) 
                                {
                                    
                                    for (int i = 0; i < myLevel.myBugs.Length; i++)
                                    {
                                        if (myLevel.myBugs[i].WaveNumber == 0) myLevel.myBugs[i].Y -= 1;
                                    }
                                }

                            }







                        }
                        // From clock 66, wave 1 circles left at 5 degrees a frame, one lap every
                        // 72 frames. At Speed 7 a lap is 504 pixels long, a radius of about 80.
                        if (WaveNumber == 1)
                        {
                            if (myClock > 65) TurnLeft(5);
                            MoveForward();
                        }
                    }

                    // Wave 0 weaves from 245 through five alternating 2-degree windows of about 30
                    // frames, then holds its last heading until it passes X -50.
                    if (myLevel.LevelPattern == Level.PATTERN_BONUS_1)
                    {
                        if (WaveNumber == 0)
                        {
                            if (myClock < 30) TurnRight(2);
                            if ((myClock > 30) && (myClock < 60)) TurnLeft(2);
                            if ((myClock > 60) && (myClock < 90)) TurnRight(2);
                            if ((myClock > 90) && (myClock < 120)) TurnLeft(2);
                            if ((myClock > 120) && (myClock < 150)) TurnRight(2);
                            
                            MoveForward();

                            // The bonus patterns are fly-through waves. Ships are marked dead when
                            // they leave the screen or their clock runs out, and never take a
                            // formation slot.
                            if (X < -50) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 1)
                        {
                            // Turning 4 degrees a frame above Y 350 but only 1 below it makes a
                            // tight arc high up and a wide one low down. Wave 2 below does the
                            // same with 7 and 2.
                            if (Y < 350) TurnLeft(4); else TurnLeft(1);

                            MoveForward();
                            if (X > 550) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 2)
                        {
                            if (Y < 350) TurnRight(7); else TurnRight(2);
                            MoveForward();
                            if (X < -50) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 3)
                        {
                            if (myClock < 66) TurnRight(1);
                            if (myClock > 66) TurnLeft(1);
                            MoveForward();
                            if (myClock == 150) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 100) && (myClock < 119)) TurnLeft(10);
                            MoveForward();
                            // Wave 4 drops from the top and turns 18 × 10 = 180 degrees over
                            // clocks 101 to 118 to head straight back up. The clock guard limits
                            // the exit test to that return leg.
                            if ((myClock > 100) && (Y < -50)) Mode = MODE_DEAD;
                        }
                    }

                    if (myLevel.LevelPattern == Level.PATTERN_BONUS_2)
                    {
                        if (WaveNumber == 0)
                        {
                            // Waves 0 and 1 mirror each other. Wave 0's turns add up to +60, -60,
                            // -180, -60 and +60, a net half turn, so starting at 270 it ends
                            // heading 90 and is removed at clock 230.
                            if ((myClock > 42) && (myClock <= 62)) TurnRight(3);
                            if ((myClock > 62) && (myClock <= 82)) TurnLeft(3);
                            if ((myClock > 100) && (myClock <= 130)) TurnLeft(6);
                            if ((myClock > 147) && (myClock <= 167)) TurnLeft(3);
                            if ((myClock > 167) && (myClock <= 187)) TurnRight(3);
                            MoveForward();
                            if (myClock == 230) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 1)
                        {
                            if ((myClock > 42) && (myClock <= 62)) TurnLeft(3);
                            if ((myClock > 62) && (myClock <= 82)) TurnRight(3);
                            if ((myClock > 100) && (myClock <= 130)) TurnRight(6);
                            if ((myClock > 147) && (myClock <= 167)) TurnRight(3);
                            if ((myClock > 167) && (myClock <= 187)) TurnLeft(3);
                            MoveForward();
                            if (myClock == 230) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 2)
                        {
                            if (myClock < 66) TurnLeft(1);
                            if (myClock > 66) TurnRight(1);
                            MoveForward();
                            if (myClock == 150) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 3)
                        {
                            if (myClock < 66) TurnRight(1);
                            if (myClock > 66) TurnLeft(1);
                            MoveForward();
                            if (myClock == 150) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 20) && (myClock <= 50)) TurnLeft(2);
                            if ((myClock > 50) && (myClock <= 80)) TurnRight(5);
                            if ((myClock > 80) && (myClock <= 110)) TurnLeft(1);
                            if ((myClock > 110) && (myClock <= 140)) TurnLeft(7);
                            if ((myClock > 210) && (myClock <= 240)) TurnRight(7);
                            if ((myClock > 240) && (myClock <= 270)) TurnLeft(10);
                            MoveForward();
                            if (myClock == 350) Mode = MODE_DEAD;
                        }
                    }

                    // Bonus 3 repeats Bonus 1 script for script, from the same start table.
                    if (myLevel.LevelPattern == Level.PATTERN_BONUS_3)
                    {
                        if (WaveNumber == 0)
                        {
                            if (myClock < 30) TurnRight(2);
                            if ((myClock > 30) && (myClock < 60)) TurnLeft(2);
                            if ((myClock > 60) && (myClock < 90)) TurnRight(2);
                            if ((myClock > 90) && (myClock < 120)) TurnLeft(2);
                            if ((myClock > 120) && (myClock < 150)) TurnRight(2);

                            MoveForward();

                            if (X < -50) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 1)
                        {
                            if (Y < 350) TurnLeft(4); else TurnLeft(1);

                            MoveForward();
                            if (X > 550) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 2)
                        {
                            if (Y < 350) TurnRight(7); else TurnRight(2);
                            MoveForward();
                            if (X < -50) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 3)
                        {
                            if (myClock < 66) TurnRight(1);
                            if (myClock > 66) TurnLeft(1);
                            MoveForward();
                            if (myClock == 150) Mode = MODE_DEAD;
                        }
                        if (WaveNumber == 4)
                        {
                            if ((myClock > 100) && (myClock < 119)) TurnLeft(10);
                            MoveForward();
                            if ((myClock > 100) && (Y < -50)) Mode = MODE_DEAD;
                        }
                    }



                }


                // This ship rides to the left of its leader, measured against the leader's
                // heading. It copies the leader's position and heading, turns left 90, steps eight
                // times and turns back. The gap is 8 × this ship's own Speed, 56 pixels at Speed
                // 7. The leader's values are read as they stand at this call, so update order
                // within a frame matters.
                if (AttachedToTheLeftOf != null)
                {
                    X = AttachedToTheLeftOf.X;
                    Y = AttachedToTheLeftOf.Y;
                    Angle = AttachedToTheLeftOf.Angle;
                    TurnLeft(90);
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    TurnRight(90);
                    // Copying the leader's mode, including MODE_DEAD, makes the follower hand over
                    // or die on the same frame. Once it leaves the intro it steers home on its
                    // own.
                    Mode = AttachedToTheLeftOf.Mode;


                }
                // Mirror of the case above, placing this ship to the leader's right. This block
                // runs second, so it wins if both attachments are set.
                if (AttachedToTheRightOf != null)
                {
                    X = AttachedToTheRightOf.X;
                    Y = AttachedToTheRightOf.Y;
                    Angle = AttachedToTheRightOf.Angle;
                    TurnRight(90);
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    MoveForward();
                    TurnLeft(90);
                    Mode = AttachedToTheRightOf.Mode;
                }


            }

            // Each frame the ship scores one trial step along each of seven headings relative to
            // its own, turns toward the best and takes one real step. The slot is read fresh every
            // frame, so a moving grid is followed.
            if (Mode == MODE_FLYING_INTO_POSITION)
            {

                Vector2 p = myLevel.GetHomeGridPosition(HomeGridX, HomeGridY);

                // Trial steps change X, Y and Angle, so each one is undone right after scoring.
                // Only the turn and step after the loop change the ship.
                float[] f = new float[7];
                float oldx = X;
                float oldy = Y;
                int oldangle = Angle;

                for (int i = 0; i <= 6; i++)
                {
                    if (i == 0) TurnRight(0);

                    if (i == 1) TurnRight(30);
                    if (i == 2) TurnRight(90);
                    if (i == 3) TurnRight(150);
                    if (i == 4) TurnRight(210);
                    if (i == 5) TurnRight(270);
                    if (i == 6) TurnRight(330);

                    MoveForward();
                    // Manhattan distance, |dx| + |dy|, from the trial position to the slot.
                    f[i] = System.Math.Abs(p.X - X) + System.Math.Abs(p.Y - Y);
                    X = oldx;
                    Y = oldy;
                    Angle = oldangle;
                }
                
                float lowest = f[0];
                int lowestAngle = 0;
                // Strict < keeps the earlier index on a tie. A slot straight behind, where +150
                // and +210 score alike, is therefore reached by turning right.
                for (int i = 0; i <= 6; i++)
                {
                    if (f[i] < lowest)
                    {
                        lowest = f[i];
                        lowestAngle = i;
                    }
                }

                // Far from the slot (best trial above 45), the ship turns only 5 degrees toward
                // the winning side. Example: heading 0 at Speed 5 with the slot 200 pixels
                // straight below. The +150 and +210 trials both score about 198.2, against 205 or
                // more for the rest, so the ship turns right 5.
                if (lowest > 45)
                {
                    if (lowestAngle == 0) TurnRight(0);
                    if (lowestAngle == 1) TurnRight(5);
                    if (lowestAngle == 2) TurnRight(5);
                    if (lowestAngle == 3) TurnRight(5);
                    if (lowestAngle == 4) TurnLeft(5);
                    if (lowestAngle == 5) TurnLeft(5);
                    if (lowestAngle == 6) TurnLeft(5);
                }
                else
                {
                    // Near the slot the correction grows to 30 or 60 degrees toward the winning
                    // side, curling the last steps in tightly. Index 0 keeps the current heading.
                    if (lowestAngle == 0) TurnRight(0);
                    if (lowestAngle == 1) TurnRight(30);
                    if (lowestAngle == 2) TurnRight(60);
                    if (lowestAngle == 3) TurnRight(30);
                    if (lowestAngle == 4) TurnLeft(30);
                    if (lowestAngle == 5) TurnLeft(60);
                    if (lowestAngle == 6) TurnLeft(30);
                }

                MoveForward();


                // Arrival needs both axis gaps under 10 pixels after the step. The hold block then
                // snaps the ship onto the slot in the same frame.
                if ((System.Math.Abs(p.X - X) < 10) && (System.Math.Abs(p.Y - Y) < 10)) Mode = MODE_IN_POSITION;

            }


            // The ship is pinned to its slot each frame and faces straight up. That selects
            // animation frame 1, the cell Draw alternates with cell 0 to flap wings.
            if (Mode == MODE_IN_POSITION)
            {

                Vector2 p = myLevel.GetHomeGridPosition(HomeGridX, HomeGridY);

                X = p.X;
                Y = p.Y;
                Angle = 0;


            }

            // The first dive frame sees clock 1, since StartAttack reset it to 0 and it was raised
            // above. One step is taken every frame at the lower attack speed.
            if (Mode == MODE_ATTACKING)
            {
                // Patterns 1 and 2 open with a 4-degree turn over clocks 1 to 56, 224 degrees.
                // They then weave 2 degrees a frame in alternating 39-frame windows of 78 degrees
                // up to clock 299.
                if (AttackPattern == 1)
                {
                    if (myClock < 57) TurnRight(4);
                    if ((myClock > 60) && (myClock < 100)) TurnLeft(2);
                    if ((myClock > 100) && (myClock < 140)) TurnRight(2);
                    if ((myClock > 140) && (myClock < 180)) TurnLeft(2);
                    if ((myClock > 180) && (myClock < 220)) TurnRight(2);
                    if ((myClock > 220) && (myClock < 260)) TurnLeft(2);
                    if ((myClock > 260) && (myClock < 300)) TurnRight(2);
                }

                if (AttackPattern == 2)
                {
                    if (myClock < 57) TurnLeft(4);
                    if ((myClock > 60) && (myClock < 100)) TurnRight(2);
                    if ((myClock > 100) && (myClock < 140)) TurnLeft(2);
                    if ((myClock > 140) && (myClock < 180)) TurnRight(2);
                    if ((myClock > 180) && (myClock < 220)) TurnLeft(2);
                    if ((myClock > 220) && (myClock < 260)) TurnRight(2);
                    if ((myClock > 260) && (myClock < 300)) TurnLeft(2);
                }


                // Patterns 3 and 4 turn 4 degrees a frame over clocks 1 to 44, 176 degrees, so a
                // ship leaving the grid facing up ends heading nearly straight down. From clock 50
                // they bend only on every tenth frame: 1 degree above Y 250 and 3 below it.
                if (AttackPattern == 3)
                {
                    if (myClock < 45) TurnRight(4);
                    if (myClock >= 50)
                    {
                        if (myClock % 10 == 0)
                            if (Y < 250) TurnLeft(1); else TurnLeft(3);
                    }

                }

                if (AttackPattern == 4)
                {
                    if (myClock < 45) TurnLeft(4);
                    if (myClock >= 50)
                    {
                        if (myClock % 10 == 0)
                            if (Y < 250) TurnRight(1); else TurnRight(3);
                    }

                }

                // Patterns 5 and 6 share the opening of 1 and 2 but place their 2-degree swings
                // 100 clocks apart, with straight runs between, ending after clock 619.
                if (AttackPattern == 5)
                {
                    if (myClock < 57) TurnRight(4);
                    if ((myClock > 80) && (myClock < 120)) TurnLeft(2);
                    if ((myClock > 180) && (myClock < 220)) TurnRight(2);
                    if ((myClock > 280) && (myClock < 320)) TurnLeft(2);
                    if ((myClock > 380) && (myClock < 420)) TurnRight(2);
                    if ((myClock > 480) && (myClock < 520)) TurnLeft(2);
                    if ((myClock > 580) && (myClock < 620)) TurnRight(2);
                }

                if (AttackPattern == 6)
                {
                    if (myClock < 57) TurnLeft(4);
                    if ((myClock > 80) && (myClock < 120)) TurnRight(2);
                    if ((myClock > 180) && (myClock < 220)) TurnLeft(2);
                    if ((myClock > 280) && (myClock < 320)) TurnRight(2);
                    if ((myClock > 380) && (myClock < 420)) TurnLeft(2);
                    if ((myClock > 480) && (myClock < 520)) TurnRight(2);
                    if ((myClock > 580) && (myClock < 620)) TurnLeft(2);
                }




                MoveForward();

                // A dive ends past the bottom (Y above 660) or either side (X above 510 or below
                // -40). The top edge is not tested.
                if ((Y > 660) || (X > 510) || (X < -40))
                {
                    // Variants 5 to 7 are removed. Every other type reappears 100 pixels above the
                    // top at its current X, keeping its heading and attack speed, and steers back
                    // to its slot.
                    if (
                        (Type == 5) ||
                        (Type == 6) ||
                        (Type == 7))
                        Mode = MODE_DEAD;
                    else
                    {
                        Y = -100;
                        Mode = MODE_FLYING_INTO_POSITION;
                    }

                }




            }
        }

        /// <summary>
        /// Draws the sprite with its top-left at (X, Y), truncated to whole pixels, or draws the
        /// explosion if the ship is dead.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            Rectangle r;
            Vector2 p;

            if (Mode == MODE_DEAD)
            {
                // The explosion lasts eight Draw calls, showing each of four 60 × 60 cells for two
                // calls. DeathAnimation advances here rather than in Update, so its pace follows
                // the draw rate.
                if (DeathAnimation < 8)
                {
                    r.X = 2;
                    r.Y = 2;
                    r.Width = 60;
                    r.Height = 60;

                    // Cells start at 2, 64, 126 and 188: 60-pixel cells with a 2-pixel gap.
                    if (DeathAnimation < 2) r.X = 2;
                    if ((DeathAnimation >= 2) && (DeathAnimation < 4)) r.X = 64;
                    if ((DeathAnimation >= 4) && (DeathAnimation < 6)) r.X = 126;
                    if (DeathAnimation >= 6) r.X = 188;

                    DeathAnimation++;

                    // Shifting up and left by 14 centres the 60-pixel explosion over the 32-pixel
                    // ship: (60 - 32) / 2 = 14.
                    p.X = (int)X - 14;
                    p.Y = (int)Y - 14;
                    spriteBatch.Draw(myExplosion, p, r, Color.White);
                }

            }
            else
            {

                // The frame number z from the heading selects the cell at x = 2 + 34z. A ship
                // heading 90 gets frame 7, at x = 240.
                int z = AnimationFrame();

                r.X = 2;
                r.Y = 2;
                r.Width = WIDTH;
                r.Height = HEIGHT;

                while (z > 0)
                {
                    z--;
                    r.X = r.X + 34;
                }

                // Cell x 36 is frame 1, heading near straight up. A ship holding its slot shows
                // cell 0 instead while the level's FlapWingsAtHomeGrid is below 50, so every
                // docked ship switches cell together as that value crosses 50.
                if ((r.X == 36) && (Mode == MODE_IN_POSITION) && (myLevel.FlapWingsAtHomeGrid < 50))
                {
                    r.X = 2;
                }

                p.X = (int)X;
                p.Y = (int)Y;
                spriteBatch.Draw(myTexture, p, r, Color.White);
            }

        }

        /// <summary>
        /// Maps a heading to one of 24 direction frames, one per 15 degrees, rounded to the
        /// nearest. Angle 0 to 7 gives 1, 8 to 22 gives 2, and 90 gives 7. Angles 345 to 352 give
        /// 24, while 353 and above count to 25, which wraps to 1 because that is straight up again.
        /// </summary>
        public int AnimationFrame()
        {
            int z;
            int t = Angle;

            z = 1;

            while (t > 7.5)
            {
                t = t - 15;
                z++;

            }

            if (z == 25) z = 1;

            return z;

        }

        /// <summary>
        /// Steps Speed pixels along Angle, with 0 up, 90 right, 180 down and 270 left, since screen
        /// Y grows downward. Exact compass headings move along one axis. Each quadrant between them
        /// splits the step by sine and cosine of the angle past that quadrant's first axis. An
        /// Angle outside 0 to 359 matches no branch and leaves the ship in place.
        /// </summary>
        private void MoveForward()
        {
            if (Angle == 0)
            {
                Y = Y - Speed;

            }
            double tempangle, temp, sinetemp, xtemp;

            // Angle 30 at Speed 5 gives tempangle 60, so Y falls by 5 sin 60 ≈ 4.33 and X rises by
            // 5 cos 60 = 2.5.
            if ((Angle > 0) && (Angle < 90))
            {
                tempangle = 90 - Angle;
                sinetemp = tempangle * System.Math.PI / 180;
                temp = System.Math.Sin(sinetemp);
                xtemp = Speed * temp;
                Y = Y - (float)xtemp;


                temp = System.Math.Cos(sinetemp);
                xtemp = Speed * temp;
                X = X + (float)xtemp;

            }

            if (Angle == 90)
            {
                X = X + Speed;
            }

            // Angle 120 at Speed 5 gives tempangle 30, so Y rises by 2.5 (down the screen) and X
            // rises by about 4.33.
            if ((Angle > 90) && (Angle < 180))
            {
                tempangle = Angle - 90;
                sinetemp = tempangle * System.Math.PI / 180;
                temp = System.Math.Sin(sinetemp);
                xtemp = Speed * temp;
                Y = Y + (float)xtemp;

                temp = System.Math.Cos(sinetemp);
                xtemp = Speed * temp;
                X = X + (float)xtemp;

            }


            if (Angle == 180)
            {
                Y = Y + Speed;
            }

            // In this quadrant sine goes to X and cosine to Y. Angle 200 at Speed 5 moves X left
            // about 1.71 and Y down about 4.70.
            if ((Angle > 180) && (Angle < 270))
            {
                tempangle = Angle - 180;
                sinetemp = tempangle * System.Math.PI / 180;
                temp = System.Math.Sin(sinetemp);
                xtemp = Speed * temp;
                X = X - (float)xtemp;

                temp = System.Math.Cos(sinetemp);
                xtemp = Speed * temp;
                Y = Y + (float)xtemp;

            }

            if (Angle == 270)
            {
                X = X - Speed;
            }

            // Angle 300 at Speed 5 gives tempangle 30, moving Y up the screen by 2.5 and X left by
            // about 4.33.
            if ((Angle > 270) && (Angle < 360))
            {
                tempangle = Angle - 270;
                sinetemp = tempangle * System.Math.PI / 180;
                temp = System.Math.Sin(sinetemp);
                xtemp = Speed * temp;
                Y = Y - (float)xtemp;

                temp = System.Math.Cos(sinetemp);
                xtemp = Speed * temp;
                X = X - (float)xtemp;

            }
        }

        /// <summary>
        /// One wrap keeps any turn of up to 360 degrees from an in-range heading within 0 to 359.
        /// For example, 10 minus 30 gives -20, stored as 340.
        /// </summary>
        private void TurnLeft(int Degrees)
        {
            Angle = Angle - Degrees;
            if (Angle < 0) Angle = Angle + 360;
        }

        /// <summary>
        /// Mirror of TurnLeft with the same single wrap: 350 plus 30 gives 380, stored as 20.
        /// </summary>
        private void TurnRight(int Degrees)
        {
            Angle = Angle + Degrees;
            if (Angle >= 360) Angle = Angle - 360;
        }


        private float x;
        /// <summary>
        /// Float, so the fractional steps from MoveForward accumulate between frames. Draw
        /// truncates it to whole pixels.
        /// </summary>
        public float X
        {
            get { return x; }
            set { x = value; }
        }
        private float y;
        /// <summary>
        /// Screen Y grows downward, so moving up the screen lowers this value.
        /// </summary>
        public float Y
        {
            get { return y; }
            set { y = value; }
        }
        private int angle;
        /// <summary>
        /// Whole degrees clockwise from straight up. TurnLeft and TurnRight keep it within 0 to
        /// 359, and the H3 circle code assigns it directly.
        /// </summary>
        public int Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        private int mode;

        /// <summary>
        /// Holds one of the MODE_ constants. Other ships read it for release checks, and followers
        /// copy it.
        /// </summary>
        public int Mode
        {
            get { return mode; }
            set { mode = value; }
        }



        private int speed;

        /// <summary>
        /// Pixels per MoveForward step: 5, 7 or 9 in the intro, then 3, 5 or 7 from StartAttack on,
        /// including the trip home after a dive.
        /// </summary>
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        private int type;

        /// <summary>
        /// Values run from 1 to 7 and change during play when a boss is hit or a bee becomes a
        /// variant.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        private Boolean invincible;

        /// <summary>
        /// SetInvincibility sets this together with the matching sheet.
        /// </summary>
        public Boolean Invincible
        {
            get { return invincible; }
            set { invincible = value; }
        }

        private Enemy attachedtotherightof;

        /// <summary>
        /// Leader this ship rides beside, on its right. While this is set during the intro, the
        /// entry scripts are skipped for this ship.
        /// </summary>
        public Enemy AttachedToTheRightOf
        {
            get { return attachedtotherightof; }
            set { attachedtotherightof = value; }
        }

        private Enemy attachedtotheleftof;

        /// <summary>
        /// Leader this ship rides beside, on its left, positioned the same way as the right-hand
        /// case.
        /// </summary>
        public Enemy AttachedToTheLeftOf
        {
            get { return attachedtotheleftof; }
            set { attachedtotheleftof = value; }
        }
        /// <summary>
        /// Call after setting the attachment. It copies the leader's clock so both run the intro on
        /// the same frame count. If both leaders are set, the right one's clock wins, matching the
        /// placement order in Update.
        /// </summary>
        public void AttachInit()
        {
            if (AttachedToTheLeftOf != null) myClock = AttachedToTheLeftOf.myClock;
            if (AttachedToTheRightOf != null) myClock = AttachedToTheRightOf.myClock;
        }

        

        /// <summary>
        /// Bees and butterflies switch to or from their highlighted sheets. Other types keep their
        /// sheet but still get the flag set.
        /// </summary>
        public void SetInvincibility(Boolean Value)
        {
            if ((Type == TYPE_BEE) && (Value) == true) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy1INV");
            if ((Type == TYPE_BEE) && (Value) == false) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy1");
            if ((Type == TYPE_BUTTERFLY) && (Value) == true) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy2INV");
            if ((Type == TYPE_BUTTERFLY) && (Value) == false) myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy2");
           
            Invincible = Value;
        }

        /// <summary>
        /// A boss survives its first hit by becoming type 4 with its own sheet. Type 4 is not
        /// TYPE_BOSS, so the next hit kills it. Every other type dies at once.
        /// </summary>
        public void EnemyHasBeenShot()
        {
            if (Type == TYPE_BOSS)
            {
                Type = 4;
                myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy4");

            }
            else Mode = MODE_DEAD;
        }

        /// <summary>
        /// Launches a dive from wherever the ship currently is, resetting the clock the dive
        /// scripts count from.
        /// </summary>
        public void StartAttack(int LevelNumber)
        {
            Mode = MODE_ATTACKING;
            myClock = 0;

            // Dive speed is two less than intro speed at each level. A level matching none keeps
            // the current Speed.
            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_SLOW) Speed = 3;
            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_MEDIUM) Speed = 5;
            if (myLevel.EnemySpeedLevel == Level.ENEMY_SPEED_FAST) Speed = 7;

            // Left of X 240 picks the right-turning pattern 1, otherwise 2, and the place in the
            // wave then shifts it. A ship at X 100 with WavePosition 4 (4 % 3 = 1) flies pattern
            // 3, and one with WavePosition 5 flies pattern 5.
            if (X < 240) AttackPattern = 1; else AttackPattern = 2;
            if (WavePosition % 3 == 1) AttackPattern = AttackPattern + 2;
            if (WavePosition % 3 == 2) AttackPattern = AttackPattern + 4;

            // From level 4, a bee may become a variant based on the current millisecond, 0 to 999.
            // Values 101 to 166 give type 5, 201 to 266 type 6, and 301 to 366 type 7. That is 66
            // values each, about one dive in five, and these types are removed when they leave the
            // screen.
            if ((LevelNumber >= 4) && (Type == TYPE_BEE))
            {
                int r = (System.DateTime.Now.Millisecond);
                if ((r > 100) && (r <= 166))
                {
                    Type = 5;
                    myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy5");
                }

                if ((r > 200) && (r <= 266))
                {
                    Type = 6;
                    myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy6");
                }

                if ((r > 300) && (r <= 366))
                {
                    Type = 7;
                    myTexture = Game.Content.Load<Texture2D>("Sprites/Enemy7");
                }



            }


        }

        /// <summary>
        /// True when no ship of the given wave is still waiting, entering or steering home.
        /// Holding, attacking and dead ships all count as settled, so a wave that has been shot
        /// down releases the next. A wave number with no ships counts as settled.
        /// </summary>
        public Boolean IsWaveInPosition(int WaveNumber)
        {
            Boolean InPosition = true;
            for (int i = 0; i < myLevel.myBugs.Length; i++)
            {
                // The parameter hides the field of the same name, so this reads each listed ship's
                // own WaveNumber.
                if (myLevel.myBugs[i].WaveNumber == WaveNumber)
                    if ((myLevel.myBugs[i].Mode == MODE_WAITING_IN_THE_WINGS) ||
                        (myLevel.myBugs[i].Mode == MODE_INTRO) ||
                        (myLevel.myBugs[i].Mode == MODE_FLYING_INTO_POSITION)) InPosition = false;
            }
            return InPosition;
        }
    }
}
