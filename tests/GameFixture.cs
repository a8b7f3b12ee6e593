using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galaxxor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// MonoGame allows one Game at a time and binds its GL context to one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace Galaxxor.Tests
{
    /// <summary>The one real game of the run; RunOneFrame runs its Initialize and LoadContent.</summary>
    public class GameFixture : IDisposable
    {
        public readonly GalaxxorGame Game = new GalaxxorGame();

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>Reaches the state the code keeps private, and drives frames as the game does.</summary>
    public static class Hooks
    {
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, All).GetValue(o);

        public static void Set(object o, string name, object value) => o.GetType().GetField(name, All).SetValue(o, value);

        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, All).Invoke(o, args);

        /// <summary>The key list that Keyboard.GetState() returns, as SDL's events would set it.</summary>
        public static void HoldKeys(params Keys[] keys) =>
            typeof(Keyboard).GetMethod("SetKeys", All).Invoke(null, new object[] { keys.ToList() });

        public static void Update(GalaxxorGame game) => Call(game, "Update", new GameTime());

        public static void Frames(Level level, int count, params Keys[] keys)
        {
            for (int i = 0; i < count; i++) level.Update(new KeyboardState(keys));
        }

        /// <summary>Runs frames while the condition holds, 2000 at the most.</summary>
        public static void FramesWhile(Level level, Func<bool> condition)
        {
            for (int i = 0; i < 2000 && condition(); i++) level.Update(new KeyboardState());
        }

        public static Player Ship(Level level) => Get<Player>(level, "myPlayer");

        public static Bonus BonusShip(Level level) => Get<Bonus>(level, "myBonus");

        /// <summary>A stage past its intro with the ship in place and its grace period over.</summary>
        public static Level Playing(Game game, int stage = 1)
        {
            var level = new Level(game, stage, false);
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            var ship = Ship(level);
            ship.PLAYER_STATUS = Player.STATUS_PLAYING;
            ship.Y = 570;
            ship.GraceClock = Player.MaxGraceClock;
            return level;
        }

        /// <summary>Leaves only myBugs[0], a bee sitting in the grid far above the ship.</summary>
        public static Enemy Quiet(Level level)
        {
            foreach (Enemy e in level.myBugs) e.Mode = Enemy.MODE_DEAD;
            Enemy bee = level.myBugs[0];
            bee.Type = Enemy.TYPE_BEE;
            bee.Mode = Enemy.MODE_IN_POSITION;
            level.Update(new KeyboardState());
            return bee;
        }

        /// <summary>Puts a player shot just under the enemy and runs one frame of play.</summary>
        public static void Shoot(Level level, Enemy enemy)
        {
            level.LevelMode = Level.LEVEL_MODE_PLAYING;
            Ship(level).Missles.Add(new Missle { X = (int)enemy.X + 13, Y = (int)enemy.Y + 30 });
            level.Update(new KeyboardState());
        }

        /// <summary>Draws through the given call into a 500x650 target and returns its pixels.</summary>
        public static Color[] Render(GraphicsDevice device, Action<SpriteBatch> draw)
        {
            using var target = new RenderTarget2D(device, 500, 650);
            using var batch = new SpriteBatch(device);
            device.SetRenderTarget(target);
            device.Clear(Color.Black);
            draw(batch);
            device.SetRenderTarget(null);
            var pixels = new Color[500 * 650];
            target.GetData(pixels);
            return pixels;
        }

        /// <summary>Draws the stage inside a SpriteBatch Begin/End, as GalaxxorGame.Draw does.</summary>
        public static Color[] Render(GraphicsDevice device, Level level) =>
            Render(device, batch => { batch.Begin(); level.Draw(batch); batch.End(); });

        public static bool Any(Color[] pixels, int x, int y, int w, int h, Func<Color, bool> test)
        {
            for (int j = y; j < y + h; j++)
                for (int i = x; i < x + w; i++)
                    if (test(pixels[j * 500 + i])) return true;
            return false;
        }
    }
}
