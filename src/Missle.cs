/*
 * Holds a missile's integer position and a flag that marks it for removal.
 */
namespace Galaxxor {
    public class Missle {
        public const int WIDTH = 6;
        public const int HEIGHT = 16;

        private int _X;
        public int X { get => _X; set => _X = value; }
        private int _Y;
        public int Y { get => _Y; set => _Y = value; }
        private bool _ToBeDeleted;
        public bool ToBeDeleted { get => _ToBeDeleted; set => _ToBeDeleted = value; }
    }
}
