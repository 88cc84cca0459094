// Stand-in for the Unity engine, written for the scripts in src/: the value types they use.
namespace UnityEngine {
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0f) {
        }

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion {
        public static Quaternion identity {
            // Carries no values in this stub, unlike Unity, whose identity is the quaternion (0,
            // 0, 0, 1).
            get { return new Quaternion(); }
        }
    }

    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum KeyCode {
        Space,
        Escape
    }
}
