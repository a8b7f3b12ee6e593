/*
 * Runs a bonus ship that crosses the screen left to right, explodes when shot and then drops a
 * falling sprite until it leaves the screen. A single status field drives both Update and Draw,
 * which branch on it each frame. StartFlying launches the ship and ShipWasShot switches it to the
 * explosion. Init must run before Draw, because Draw uses the textures loaded there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Galaxxor {
    public class Bonus: GameComponent {
        public const int STATUS_FLYING = 1;
        public const int STATUS_EXPLODING = 2;
        public const int STATUS_FALLING = 3;
        public const int STATUS_NOT_ACTIVE = 4;
        public const int WIDTH = 130;
        public const int HEIGHT = 42;
        public const int BENDER_WIDTH = 51;
        public const int BENDER_HEIGHT = 30;
        public const int TWO_SHOT_SINGLE = 0;
        public const int TWO_SHOT_DOUBLE = 1;
        public const int TWO_SHOT_TRIPLE = 2;

        /// <summary>
        /// Holds one of the STATUS_ constants; any other value makes Update and Draw do nothing.
        /// </summary>
        public int BONUS_STATUS;
        private Texture2D myTexture;
        private Texture2D Bender;
        private Level myLevel;
        private int DeathAnimation;
        private float _X, _Y;
        private float _BenderX, _BenderY;

        public float X { get => _X; set => _X = value; }
        public float Y { get => _Y; set => _Y = value; }
        public float BenderX { get => _BenderX; set => _BenderX = value; }
        public float BenderY { get => _BenderY; set => _BenderY = value; }

        /// <summary>
        /// The ship starts inactive and off screen to the left, so nothing is drawn until
        /// StartFlying is called.
        /// </summary>
        public Bonus(Game game)
            : base(game) {
            X = -150;
            Y = 25;
            BONUS_STATUS = Bonus.STATUS_NOT_ACTIVE;
        }

        public void Init(Level SetLevel) {
            myLevel = SetLevel;
            this.myTexture = Game.Content.Load<Texture2D>("Sprites/PlanetExpressAnimation");
            Bender = Game.Content.Load<Texture2D>("Sprites/Bender");
        }

        /// <summary>
        /// These are three separate ifs, not else-ifs, so a state set in one branch runs in the
        /// next branch in the same call; on the tick the explosion ends, the falling sprite already
        /// moves 5.
        /// </summary>
        public void Update() {
            if (BONUS_STATUS == Bonus.STATUS_FLYING) {
                X += 3;
                // Moving 3 per call from X = -200, the ship reaches 505 after 235 calls.
                if (X >= 505)
                    BONUS_STATUS = Bonus.STATUS_NOT_ACTIVE;
            }
            if (BONUS_STATUS == Bonus.STATUS_EXPLODING) {
                X += 3;
                DeathAnimation++;
                // ShipWasShot resets the counter to 0, so the explosion lasts 12 updates while the
                // ship keeps drifting right.
                if (DeathAnimation == 12)
                    BONUS_STATUS = Bonus.STATUS_FALLING;
            }
            if (BONUS_STATUS == Bonus.STATUS_FALLING) {
                BenderY += 5;
                if (BenderY > 700)
                    BONUS_STATUS = Bonus.STATUS_NOT_ACTIVE;
            }
        }

        public void StartFlying() {
            BONUS_STATUS = Bonus.STATUS_FLYING;
            X = -200;
        }

        public void ShipWasShot() {
            BONUS_STATUS = Bonus.STATUS_EXPLODING;
            // The falling sprite's position is fixed here relative to where the ship was hit.
            BenderX = X + 60;
            BenderY = Y + 5;
            DeathAnimation = 0;
        }

        public void Draw(SpriteBatch spriteBatch) {
            Rectangle FramePosition;
            Vector2 Screenposition;

            if (BONUS_STATUS == Bonus.STATUS_FLYING) {
                // Sets the source rectangle for the first frame of the sprite sheet.
                FramePosition.X = 2;
                FramePosition.Y = 2;
                FramePosition.Width = WIDTH;
                FramePosition.Height = HEIGHT;
                Screenposition.X = (int)X;
                Screenposition.Y = (int)Y;
                spriteBatch.Draw(myTexture, Screenposition, FramePosition, Color.White);
            }

            if (BONUS_STATUS == Bonus.STATUS_EXPLODING) {
                FramePosition.X = 2;
                FramePosition.Y = 2;
                FramePosition.Width = WIDTH;
                FramePosition.Height = HEIGHT;
                // Counts 0-4 use x 134, 5-8 use 266, and 9-11 use 398; each frame sits 132 pixels
                // apart, which is WIDTH plus 2.
                if (DeathAnimation <= 4)
                    FramePosition.X = 134;
                if ((DeathAnimation > 4) && (DeathAnimation <= 8))
                    FramePosition.X = 266;
                if (DeathAnimation > 8)
                    FramePosition.X = 398;
                Screenposition.X = (int)X;
                Screenposition.Y = (int)Y;
                spriteBatch.Draw(myTexture, Screenposition, FramePosition, Color.White);
            }
            if (BONUS_STATUS == Bonus.STATUS_FALLING) {
                Screenposition.X = BenderX;
                Screenposition.Y = BenderY;
                // Draws the whole texture with no source rectangle, at the unrounded float
                // position.
                spriteBatch.Draw(Bender, Screenposition, Color.White);
            }
        }

    }
}
