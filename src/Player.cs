/*
 * Models the player's ship: its position, a status of intro, playing or dead, a grace timer, a
 * death timer and the list of missiles it has fired. The fire methods only append Missle objects
 * at offsets from the ship; nothing here moves or removes them. InitPlayer, BlastOff,
 * LifeActivity, PlayerHasBeenShot and DeathActivity advance the position and timers when called.
 * Draw renders the exhaust, the ship or its explosion, every missile, spare-life icons and a
 * bonus-shot gauge, and sets gamepad vibration during death. A run begins with InitPlayer, which
 * parks the ship at the bottom edge in intro status with grace and speed at zero.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Galaxxor
{
    public class Player : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// Size of one ship frame in the sprite sheet; Draw cuts the frame starting at (2, 2).
        /// </summary>
        public const int WIDTH = 32;
        public const int HEIGHT = 32;
        Texture2D myTexture;
        Texture2D myMissle;
        Texture2D myExplosion;
        Texture2D myBlur;

        /// <summary>
        /// Selects the exhaust tint: light blue when true, dark blue when false.
        /// </summary>
        bool BlastBlue = false;

        public const int STATUS_INTRO = 1;
        public const int STATUS_PLAYING = 2;
        public const int STATUS_DEAD = 3;

        /// <summary>
        /// Holds one of the STATUS constants; Draw shows the ship for intro and playing and the
        /// explosion for dead.
        /// </summary>
        public int PLAYER_STATUS;

        /// <summary>
        /// Counts LifeActivity calls since InitPlayer, up to MaxGraceClock; while below that value
        /// Draw makes the ship blink.
        /// </summary>
        public int GraceClock;
        int BlastClock;

        public const int MaxGraceClock = 70;

        /// <summary>
        /// Pixels moved per BlastOff call; grows by one each call up to 26.
        /// </summary>
        int BlastSpeed;

        /// <summary>
        /// Last vibration level sent during death, kept so SetVibration is called only when the
        /// level changes.
        /// </summary>
        float GamePadVibrate;

        /// <summary>
        /// Ticks since PlayerHasBeenShot, advanced by DeathActivity and read by Draw to pick the
        /// explosion frame.
        /// </summary>
        int DeathClock;

        int x;
        int y;

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Public so outside code can move, test and delete missiles; the fire methods only add to
        /// it.
        /// </summary>
        public List<Missle> Missles = new List<Missle>();

        public Player(Game game)
          : base(game)
        {
            myTexture = Game.Content.Load<Texture2D>("Sprites/Ship");
            myMissle = Game.Content.Load<Texture2D>("Sprites/PlayerMissle");
            myExplosion = Game.Content.Load<Texture2D>("Sprites/ShipExplode");
            myBlur = Game.Content.Load<Texture2D>("Sprites/ShipBlur");
            PLAYER_STATUS = STATUS_INTRO;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public void FireMissle()
        {
            // A single missile starts 13 pixels right of the ship's left edge and 10 pixels above
            // its top.
            Missle myMissle = new Missle();

            myMissle.X = X+13;
            myMissle.Y = Y-10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

        }

        public void FireDoubleMissle()
        {
            Missle myMissle = new Missle();

            // The pair sits 15 pixels either side of the single-shot position, at X - 2 and X +
            // 28.
            myMissle.X = X + 13-15;
            myMissle.Y = Y - 10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

            myMissle = new Missle();

            myMissle.X = X + 13 + 15;
            myMissle.Y = Y - 10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

        }

        public void FireTripleMissle()
        {
            Missle myMissle = new Missle();

            // Three missiles 20 pixels apart, at X - 7, X + 13 and X + 33.
            myMissle.X = X + 13-20;
            myMissle.Y = Y - 10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

            myMissle = new Missle();

            myMissle.X = X + 13;
            myMissle.Y = Y - 10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

            myMissle = new Missle();

            myMissle.X = X + 13 + 20;
            myMissle.Y = Y - 10;
            myMissle.ToBeDeleted = false;
            Missles.Add(myMissle);

        }


        public void Draw(SpriteBatch spriteBatch, int LivesLeft, bool ShowBlur, int BonusShots)
        {
            Vector2 Location;

            // Draw Blast Off!
            if (ShowBlur == true)
            {
                // BlastClock counts Draw calls, so the exhaust tint flips every two frames.
                BlastClock++;
                if (BlastClock == 2) 
                {
                    BlastBlue = !BlastBlue;
                    BlastClock = 0;
                }
                Location.X = X;
                // The exhaust is placed 4 pixels above the ship's bottom edge so it overlaps the
                // hull.
                Location.Y = Y + HEIGHT - 4;
                if (BlastBlue == true)
                    spriteBatch.Draw(myBlur, Location, Color.LightBlue);
                else
                    spriteBatch.Draw(myBlur, Location, Color.DarkBlue);
            }

            Rectangle sourceRectangle;
            Color LocalColor = Color.White;

            // Draw players Ship
            if ((PLAYER_STATUS == STATUS_INTRO) || (PLAYER_STATUS == STATUS_PLAYING))
            {
                sourceRectangle.X = 2;
                sourceRectangle.Y = 2;
                sourceRectangle.Width = WIDTH;
                sourceRectangle.Height = HEIGHT;

                Location.X = X;
                Location.Y = Y;
                LocalColor = Color.White;
                // While grace runs the ship is light gray for the first 5 of every 10 ticks, such
                // as 0 to 4, 10 to 14 and on up to 60 to 64, giving a blink that stops when
                // GraceClock reaches 70.
                if (GraceClock < MaxGraceClock)
                {
                    if (GraceClock < 5)
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 10) && (GraceClock < 15))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 20) && (GraceClock < 25))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 30) && (GraceClock < 35))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 40) && (GraceClock < 45))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 50) && (GraceClock < 55))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 60) && (GraceClock < 65))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= MaxGraceClock) && (GraceClock < 75))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 80) && (GraceClock < 85))
                        LocalColor = Color.LightGray;
                    if ((GraceClock >= 90) && (GraceClock < 95))
                        LocalColor = Color.LightGray;
                }
                spriteBatch.Draw(myTexture, Location, sourceRectangle, LocalColor);

            }

            float MyVibrate;

            // Draw Ship Exploding
            if (PLAYER_STATUS == STATUS_DEAD)
            {
                MyVibrate = 0.0f;
                // The explosion lasts 16 DeathClock ticks with the pad at full strength; after
                // that nothing is drawn, and the vibration is set back to zero once.
                if (DeathClock < 16)
                {
                    MyVibrate = 1.0f;
                    sourceRectangle.X = 2;
                    sourceRectangle.Y = 2;
                    sourceRectangle.Width = 64;
                    sourceRectangle.Height = 64;

                    // Four 64 by 64 frames lie 66 pixels apart in the sheet, each shown for 4
                    // ticks.
                    if (DeathClock < 4)
                        sourceRectangle.X = 2;
                    if ((DeathClock >= 4) && (DeathClock < 8))
                        sourceRectangle.X = 68;
                    if ((DeathClock >= 8) && (DeathClock < 12))
                        sourceRectangle.X = 134;
                    if (DeathClock >= 12)
                        sourceRectangle.X = 200;

                    // Shifting up and left by 16 centres the 64 pixel explosion on the 32 pixel
                    // ship.
                    Location.X = X - 16;
                    Location.Y = Y - 16;
                    spriteBatch.Draw(myExplosion, Location, sourceRectangle, Color.White);
                }


                // Monitor Vibration
                if (MyVibrate != GamePadVibrate)
                {
                    GamePadVibrate = MyVibrate;
                    GamePad.SetVibration(PlayerIndex.One, MyVibrate, MyVibrate);
                }

            }


            // Draw Player Missles
            foreach (Missle aMissle in Missles)
            {
                Location.X = aMissle.X;
                Location.Y = aMissle.Y;
                spriteBatch.Draw(myMissle, Location, Color.White);
            }


            // Draw Lives Left
            // 1 life
            if (LivesLeft > 1)
            {
                // One spare-life icon is drawn per life beyond the current one, at most three, at
                // X 5, 39 and 73 along the bottom; LivesLeft 1 shows none and 4 or more shows
                // three.
                sourceRectangle.X = 2;
                sourceRectangle.Y = 2;
                sourceRectangle.Width = WIDTH;
                sourceRectangle.Height = HEIGHT;

                Location.X = 5;
                Location.Y = 615;
                spriteBatch.Draw(myTexture, Location, sourceRectangle, Color.LightGray);
            }
            //2 lives
            if (LivesLeft > 2)
            {
                sourceRectangle.X = 2;
                sourceRectangle.Y = 2;
                sourceRectangle.Width = WIDTH;
                sourceRectangle.Height = HEIGHT;

                Location.X = 39;
                Location.Y = 615;
                spriteBatch.Draw(myTexture, Location, sourceRectangle, Color.LightGray);
            }
            // 3 lives
            if (LivesLeft > 3)
            {
                sourceRectangle.X = 2;
                sourceRectangle.Y = 2;
                sourceRectangle.Width = WIDTH;
                sourceRectangle.Height = HEIGHT;

                Location.X = 73;
                Location.Y = 615;
                spriteBatch.Draw(myTexture, Location, sourceRectangle, Color.LightGray);
            }

            // Show Bonus Shots
            int TensOfShots;
            int OtherShots;
            int ShotColor;
            if (BonusShots > 0)
            {
                TensOfShots = 0;
                OtherShots = 0;
                OtherShots = BonusShots;
                // Whole tens become white missile icons 10 pixels apart and the rest one icon
                // whose gray level is the remainder out of ten; the loop stops above 10, so that
                // last icon covers 1 to 10 shots. For 25 shots: two white icons at X 300 and 310,
                // then one at 320 with level 255 * 5 / 10 = 127; for 20 shots: one white icon,
                // then one at full 255.
                while (OtherShots > 10)
                {
                    OtherShots -= 10;
                    TensOfShots++;
                }
                Location.Y = 620;
                Location.X = 300;
                for (int x = 0; x < TensOfShots; x++)
                {
                    spriteBatch.Draw(myMissle, Location, Color.White);
                    Location.X = Location.X + 10;
                }
                ShotColor = 255 * OtherShots; 
                ShotColor = ShotColor / 10;
                spriteBatch.Draw(myMissle, Location, new Color(ShotColor, ShotColor, ShotColor));

            }

        }



        public void PlayerHasBeenShot()
        {
            // Resetting DeathClock restarts the explosion at its first frame.
            DeathClock = 0;
            PLAYER_STATUS = STATUS_DEAD;
        }

        public void InitPlayer()
        {
            PLAYER_STATUS = STATUS_INTRO;
            // Ship starts near the horizontal middle at Y 650, the bottom edge of the 650 pixel
            // screen.
            X = 238;
            Y = 650;
            GraceClock = 0;
            BlastSpeed = 0;

        }


        // returns true when activity is over
        public bool DeathActivity()
        {
            bool LocalReturn = false;
            DeathClock++;
            // Returns true from the 100th call after PlayerHasBeenShot onward, although the
            // explosion itself only uses the first 16 ticks.
            if (DeathClock >= 100)
                LocalReturn = true;
            return LocalReturn;
        }


        public void BlastOff()
        {
            // Speed rises by one per call to at most 26; starting from InitPlayer's Y 650, the
            // ship passes above Y 0 on the 38th call.
            if (BlastSpeed <= 25) BlastSpeed++;
            Y -= BlastSpeed;
            if (Y >= 0)
            {
                // This local float hides the X property inside the block; for Y 200 it gives 200 /
                // 400 = 0.5 on the left motor while the right motor stays at full.
                float X;
                // The left motor is Y / 400 clamped to 0..1: full while Y is 400 or more, then
                // fading to nothing as the ship reaches the top.
                X = Y;
                X /= 400;
                if (X > 1.0f) X = 1.0f;
                if (X < 0.0f) X = 0.0f;
                GamePad.SetVibration(PlayerIndex.One, X, 1.0f);
            }
            else
            {
                // Once the ship is above the top edge both motors stop.
                GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
            }
        }

        public void LifeActivity()
        {
            // GraceClock stops at MaxGraceClock, which ends the blinking in Draw.
            if (GraceClock < MaxGraceClock)
                GraceClock++;

        }

    }
}
