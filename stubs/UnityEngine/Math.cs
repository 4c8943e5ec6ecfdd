/*
 * Stands in for Unity's maths: vectors, rotations, Mathf, Random, and the plane and ray that
 * the camera's picking uses. Real geometry, written from the calls in src/.
 */
using System;

namespace UnityEngine
{
    /** A 2D point or direction. */
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y);

        /// <summary>The same direction with length one, or zero for a vector too short to turn.</summary>
        public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
    }

    /** A 3D point or direction. */
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(Dot(this, this));

        /// <summary>The same direction with length one, or zero for a vector too short to turn.</summary>
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    /** A rotation. */
    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>The rotation by angle degrees about axis.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var half = angle * Mathf.Deg2Rad / 2;
            var v = axis.normalized * MathF.Sin(half);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
        }

        /// <summary>Turns the point by the rotation.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }
    }

    /** Common maths. */
    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Floor(float f) => MathF.Floor(f);
    }

    /** Random numbers. */
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>An int from min up to max, max left out; min when max is not above it.</summary>
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);

        /// <summary>A float from min to max, both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (_random.Next(0x1000001) / (float)0x1000000);
    }

    /** A ray: an origin and a direction of length one. */
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }

        /// <summary>The point the given distance along the ray.</summary>
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    /** An endless plane: a normal and its distance from the origin. */
    public struct Plane
    {
        private readonly Vector3 _normal;
        private readonly float _distance;

        /// <summary>The plane through inPoint facing inNormal.</summary>
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            _normal = inNormal.normalized;
            _distance = -Vector3.Dot(_normal, inPoint);
        }

        /// <summary>Where the ray meets the plane: true and the distance along the ray when it meets it ahead.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            var facing = Vector3.Dot(ray.direction, _normal);
            enter = MathF.Abs(facing) < 1e-6f ? 0 : -(Vector3.Dot(ray.origin, _normal) + _distance) / facing;
            return enter > 0;
        }
    }
}
