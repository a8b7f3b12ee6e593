/*
 * Runs the game shell: it sets a 500 by 650 window, loads the star strips, cloud and font, and on
 * each Update scrolls the background and moves between three modes held in GameMode. The intro
 * mode animates the title until Space or Start is pressed. The next mode waits for release and
 * then builds a Level with the chosen start number. The playing mode forwards keyboard input to
 * that Level until its LivesLeft drops to zero. Draw paints the background first and then the
 * intro or the Level inside one sprite batch, so mode screens sit on top of the scrolling stars
 * and cloud, and the S key toggles sound here and in any current Level.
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
    public class GalaxxorGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The mode values are tested with separate if blocks in Update, not else-if, so a mode
        /// change made early in a frame is acted on by the later blocks of that same frame.
        /// </summary>
        public const int GAME_MODE_INTRO_SCREEN = 1;
        public const int GAME_MODE_INTRO_SCREEN_SPACE_DOWN = 2;
        public const int GAME_MODE_LEVEL_PLAYING = 3;

        /// <summary>
        /// Y offsets of the eight star strips; they start 100 pixels apart and each wraps inside an
        /// 800 pixel cycle, so together the strips keep covering the screen as they scroll.
        /// </summary>
        private int[] StarPieces = { 0, 100, 200, 300, 400, 500, 600, 700 };
        /// <summary>
        /// Brightness phase, 1 to 10, of each of the ten stacked title copies; the mirrored
        /// starting pattern makes a wave that runs along the stack as every phase advances
        /// together.
        /// </summary>
        private int[] TitleText = { 10, 9, 8, 7, 6, 6, 7, 8, 9, 10};
        /// <summary>
        /// Counts Update calls during the intro so the phases advance only once every five frames.
        /// </summary>
        private int TitleTextDelay;

        // game graphics/sounds
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        KeyboardState keyboardState;

        Texture2D Star1;
        Texture2D Star2;
        Texture2D Star3;
        Texture2D Star4;
        Texture2D Star5;
        Texture2D Star6;
        Texture2D Star7;
        Texture2D Star8;
        Texture2D Cloud;

        /// <summary>
        /// Top edge of the cloud sprite, which scrolls from -2000 down to 1000 and then restarts.
        /// </summary>
        private int BlueCloudY = -2000;
        bool MoveStars;

        private SpriteFont hudFont;

        // cloud colors
        int R1;
        /// <summary>
        /// R1/G1/B1 is the colour being faded from and R2/G2/B2 the colour being faded toward, each
        /// component 0 to 99; CloudColorCounter is the step along that fade, 0 to 999.
        /// </summary>
        int R2;
        int G1;
        int G2;
        int B1;
        int B2;
        int CloudColorCounter;

        /// <summary>
        /// Current mode, one of the GAME_MODE constants.
        /// </summary>
        int GameMode;

        /// <summary>
        /// Created on leaving the intro and kept after the player runs out of lives, so a sound
        /// toggle made back on the intro still reaches it until the next start replaces it.
        /// </summary>
        Level myLevel;

        /// <summary>
        /// Reset whenever S is up, so holding S toggles the sound only once.
        /// </summary>
        bool SDown = false;

        // support of audio
        bool SoundOn = true;

        public GalaxxorGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // set screen size
            graphics.PreferredBackBufferWidth = 500;
            graphics.PreferredBackBufferHeight = 650;
            // ApplyChanges makes the 500 by 650 size take effect now; the lives row that Player
            // draws at Y 615 fits just inside this height.
            graphics.ApplyChanges();

            MoveStars = true;
            GameMode = GAME_MODE_INTRO_SCREEN;

            base.Initialize();
        }


        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Star1 = Content.Load<Texture2D>("Backgrounds/Star1");
            Star2 = Content.Load<Texture2D>("Backgrounds/Star2");
            Star3 = Content.Load<Texture2D>("Backgrounds/Star3");
            Star4 = Content.Load<Texture2D>("Backgrounds/Star4");
            Star5 = Content.Load<Texture2D>("Backgrounds/Star5");
            Star6 = Content.Load<Texture2D>("Backgrounds/Star6");
            Star7 = Content.Load<Texture2D>("Backgrounds/Star7");
            Star8 = Content.Load<Texture2D>("Backgrounds/Star8");
            Cloud = Content.Load<Texture2D>("Backgrounds/Cloud");


            hudFont = Content.Load<SpriteFont>("SpriteFont1");


        }


        protected override void Update(GameTime gameTime)
        {
            keyboardState = Keyboard.GetState();

            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Allows the game to exit
            if (keyboardState.IsKeyDown(Keys.Escape))
                this.Exit();

            // Edge detection: SDown clears when S is up and is set on the first pressed frame, so
            // a held key flips SoundOn once rather than every frame.
            if (!(keyboardState.IsKeyDown(Keys.S))) SDown = false;
            if ((keyboardState.IsKeyDown(Keys.S))&&(SDown == false))
            {
                SDown = true;
                SoundOn = !SoundOn;
                // The new setting is also written into any existing Level, which holds its own
                // SoundOn flag.
                if (myLevel != null) myLevel.SoundOn = SoundOn;
            }

            // Move Stars
            if (MoveStars == true)
            {
                for (int x = 0; x < 8; x++)
                {
                    // Each strip moves down 2 pixels per update; past 700 it jumps back 800, so
                    // 702 becomes -98 and the strip re-enters above the top edge.
                    StarPieces[x] += 2;
                    if (StarPieces[x] > 700)
                        StarPieces[x] -= 800;

                }
            }

            if (MoveStars == true)
            {
                // At 4 pixels per update the cloud needs 750 updates to go from -2000 to 1000,
                // then restarts off-screen at -2000.
                BlueCloudY += 4;
                if (BlueCloudY >= 1000)
                    BlueCloudY = -2000;

            }




            //** Update Called based upon current game mode  **

            // Game Mode Intro Screen
            if (GameMode == GAME_MODE_INTRO_SCREEN)
            {
                // The title keeps animating while the game waits for Space or Start.
                UpdateGameIntro();

                // exit game mode intro screen
                if (keyboardState.IsKeyDown(Keys.Space))
                    GameMode = GAME_MODE_INTRO_SCREEN_SPACE_DOWN;

                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                    GameMode = GAME_MODE_INTRO_SCREEN_SPACE_DOWN;

            }

            // Game Mode Intro Screen, waiting for release
            if (GameMode == GAME_MODE_INTRO_SCREEN_SPACE_DOWN)
            {
                // The level starts only on the first frame where neither Space nor the Start
                // button is held, so the press that left the intro has been released before play
                // begins.
                UpdateGameIntro();

                bool SpaceDown = false;

                // start the level once released
                if (keyboardState.IsKeyDown(Keys.Space))
                    SpaceDown = true;

                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                    SpaceDown = true;

                if (SpaceDown == false)
                {
                    GameMode = GAME_MODE_LEVEL_PLAYING;
                    // Holding a digit key 2 to 9 on that frame picks a starting level of 22 to 99;
                    // the checks run in order, so with 3 and 7 both held the later check wins and
                    // level 77 is used, and with no digit held play starts at level 1.
                    int LevelToGo = 1;
                    if (keyboardState.IsKeyDown(Keys.D2))
                        LevelToGo = 22;
                    if (keyboardState.IsKeyDown(Keys.D3))
                        LevelToGo = 33;
                    if (keyboardState.IsKeyDown(Keys.D4))
                        LevelToGo = 44;
                    if (keyboardState.IsKeyDown(Keys.D5))
                        LevelToGo = 55;
                    if (keyboardState.IsKeyDown(Keys.D6))
                        LevelToGo = 66;
                    if (keyboardState.IsKeyDown(Keys.D7))
                        LevelToGo = 77;
                    if (keyboardState.IsKeyDown(Keys.D8))
                        LevelToGo = 88;
                    if (keyboardState.IsKeyDown(Keys.D9))
                        LevelToGo = 99;

                    // The mode was already set to playing above, so the playing block below runs
                    // this Level's first Update in the same frame.
                    myLevel = new Level(this, LevelToGo, SoundOn);

                }
            }

            if (GameMode == GAME_MODE_LEVEL_PLAYING)
            {
                myLevel.Update(keyboardState);
                // Running out of lives returns to the intro screen; the finished Level stays in
                // myLevel until a new one is built.
                if (myLevel.LivesLeft <= 0)
                {
                    GameMode = GAME_MODE_INTRO_SCREEN;
                }
            }



            base.Update(gameTime);


        }


        protected override void Draw(GameTime gameTime)
        {

            // The clear colour is covered by the star strips drawn next.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // One batch wraps all drawing and sprites land in call order, so the background goes
            // down first and the intro text or the Level covers it.
            spriteBatch.Begin();

            // Draw background items
            DrawBackground();


            if (GameMode == GAME_MODE_INTRO_SCREEN)
            {
                DrawGameIntro();
            }

            if (GameMode == GAME_MODE_INTRO_SCREEN_SPACE_DOWN)
            {
                DrawGameIntro();
            }


            if (GameMode == GAME_MODE_LEVEL_PLAYING)
            {
                myLevel.Draw(spriteBatch);

            }

            spriteBatch.End();

            base.Draw(gameTime);
        }


        private void DrawBackground()
        {
            Vector2 Position = new Vector2(0, 0);
            Texture2D myStar;

            // This first choice is overwritten in the loop, which picks Star1 for strip 0 through
            // Star8 for strip 7.
            myStar = Star2;

            for (int x = 0; x < 8; x++)
            {
                if (x == 0)
                    myStar = Star1;
                if (x == 1)
                    myStar = Star2;
                if (x == 2)
                    myStar = Star3;
                if (x == 3)
                    myStar = Star4;
                if (x == 4)
                    myStar = Star5;
                if (x == 5)
                    myStar = Star6;
                if (x == 6)
                    myStar = Star7;
                if (x == 7)
                    myStar = Star8;

                Position.X = 0;
                Position.Y = StarPieces[x];

                spriteBatch.Draw(myStar, Position, Color.White);

            }


            // Calculate Current Cloud color
            // refresh
            if ((R1 == 0) && (R2 == 0))
            {
                // This refresh runs whenever R1 and R2 are both zero, including the very first
                // frame, and picks a target while R1/G1/B1 are still 0, so the first fade starts
                // from black.
                Random dice2 = new Random();
                R2 = dice2.Next(100);
                G2 = dice2.Next(100);
                B2 = dice2.Next(100);
            }

            // The counter advances once per Draw call, so a full fade takes 1000 drawn frames; at
            // 1000 the old target becomes the new start and a fresh target is rolled.
            CloudColorCounter++;
            if (CloudColorCounter == 1000)
            {
                Random dice2 = new Random();
                CloudColorCounter = 0;
                R1 = R2;
                G1 = G2;
                B1 = B2;
                R2 = dice2.Next(100);
                G2 = dice2.Next(100);
                B2 = dice2.Next(100);
            }
            int XR;
            int XG;
            int XB;

            // Linear blend in integers: start + (target - start) * counter / 1000; for R1 20, R2
            // 80 and counter 500 this gives 60 * 500 / 1000 + 20 = 50.
            XR = R2 - R1;
            XG = G2 - G1;
            XB = B2 - B1;

            XR *= CloudColorCounter;
            XG *= CloudColorCounter;
            XB *= CloudColorCounter;

            XR /= 1000;
            XG /= 1000;
            XB /= 1000;

            XR += R1;
            XG += G1;
            XB += B1;

            // Components stay between 0 and 99 out of 255, so the cloud tint is always dark.
            Color CloudColor = new Color(XR, XG, XB);




            Position.X = 0;
            Position.Y = BlueCloudY;
            spriteBatch.Draw(Cloud, Position, CloudColor);

        }

        private void UpdateGameIntro()
        {
            // On every fifth call all ten phases step up by one and 10 wraps to 1, so each copy
            // cycles through its ten shades in 50 updates.
            TitleTextDelay++;

            if (TitleTextDelay == 5)
            {
                TitleTextDelay = 0;
                for (int x = 0; x < 10;x++ )
                {
                    TitleText[x] = TitleText[x]+1;
                    if (TitleText[x] > 10)
                        TitleText[x] = 1;
                }
            }

        }

        private void DrawGameIntro()
        {

            Vector2 FontPos;
            Color LocalColor = Color.Blue;
            for (int x = 0; x < 10; x++)
            {
                // Ten copies of the title are stepped 30 pixels right and 30 down from (40, 60),
                // each later copy drawn over the previous one.
                FontPos.X = 40+(x * 30);
                FontPos.Y = 60+(x * 30);
                // Each phase maps to a cyan shade: phases 1 to 7 darken from 255 to 135 and phases
                // 8 to 10 brighten again.
                if (TitleText[x] == 1)
                    LocalColor = new Color(0, 255, 255);
                if (TitleText[x] == 2)
                    LocalColor = new Color(0, 235, 235);
                if (TitleText[x] == 3)
                    LocalColor = new Color(0, 215, 215);
                if (TitleText[x] == 4)
                    LocalColor = new Color(0, 195, 195);
                if (TitleText[x] == 5)
                    LocalColor = new Color(0, 175, 175);
                if (TitleText[x] == 6)
                    LocalColor = new Color(0, 155, 155);
                if (TitleText[x] == 7)
                    LocalColor = new Color(0, 135, 135);
                if (TitleText[x] == 8)
                    LocalColor = new Color(0, 165, 165);
                if (TitleText[x] == 9)
                    LocalColor = new Color(0, 195, 195);
                if (TitleText[x] == 10)
                    LocalColor = new Color(0, 225, 225);
                
                
                DrawShadowedString(hudFont, "GALAXXOR", FontPos, LocalColor);
            }

            // Fixed prompt and credit lines sit below the title stack and do not animate.
            FontPos.X = 110;
            FontPos.Y = 410;
            DrawShadowedString(hudFont, "PRESS <SPACEBAR>", FontPos, Color.White);
            FontPos.X = 180;
            FontPos.Y = 440;
            DrawShadowedString(hudFont, "TO BEGIN", FontPos, Color.White);

            FontPos.X = 145;
            FontPos.Y = 530;
            DrawShadowedString(hudFont, "Version 1.0", FontPos, Color.DarkCyan);

            FontPos.X = 80;
            FontPos.Y = 560;
            DrawShadowedString(hudFont, "Copyright (c) 2013", FontPos, Color.DarkCyan);

            FontPos.X = 80;
            FontPos.Y = 590;
            DrawShadowedString(hudFont, "Brightpeak Studio", FontPos, Color.DarkCyan);
        }


        private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color)
        {

            // The black copy one pixel down and right is drawn first so the coloured text lands on
            // top of its shadow.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }

    }
}
