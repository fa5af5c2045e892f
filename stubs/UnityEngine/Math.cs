// Stand-in for the Unity engine: no rendering, only what the game's scripts, the example and the tests call.
// Vectors and rotations, handing the rotation math on to System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 up => new(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal N.Vector3 Numerics => new(x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");

        /// <summary>Critically damped spring toward target over one Time.deltaTime, solved exactly.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, which approximates the exponential, caps the speed and
            // stops overshoot past the target, this takes no deltaTime or maxSpeed and solves the
            // spring exactly.
            var omega = 2f / smoothTime;
            var decay = MathF.Exp(-omega * Time.deltaTime);
            var offset = current - target;
            var drift = (currentVelocity + offset * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - drift * omega) * decay;
            return target + (offset + drift) * decay;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        private N.Quaternion _q;

        private Quaternion(N.Quaternion q) => _q = q;

        public static Quaternion identity => new(N.Quaternion.Identity);

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward normalizes to NaN here, where Unity logs and returns the identity.
            var f = N.Vector3.Normalize(forward.Numerics);
            var r = N.Vector3.Normalize(N.Vector3.Cross(upwards.Numerics, f));
            var u = N.Vector3.Cross(f, r);
            return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            var angle = 2 * MathF.Acos(MathF.Min(1, MathF.Abs(N.Quaternion.Dot(from._q, to._q)))) * 180 / MathF.PI;
            return angle == 0 ? to : new(N.Quaternion.Slerp(from._q, to._q, MathF.Min(1, maxDegreesDelta / angle)));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = N.Vector3.Transform(point.Numerics, rotation._q);
            return new(v.X, v.Y, v.Z);
        }
    }
}
