// Stand-in for PE2D (2D particle effects): only the members the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PE2D
{
    // Only stored: nothing here wraps or bounces.
    public enum WrapAroundType { None, WrapAround, Bounce }

    public class ParticleBuilder
    {
        public Vector2 velocity;
        public WrapAroundType wrapAroundType;
        public float lengthMultiplier = 1;
        public float velocityDampModifier = 1;
        public bool removeWhenAlphaReachesThreshold;
    }

    // Keeps the particles it is given and moves them; nothing is drawn.
    public class ParticleFactory : MonoBehaviour
    {
        public static ParticleFactory instance;

        sealed class Particle
        {
            public Vector2 position, scale, velocity;
            public Color color;
            public float life, damp;
        }

        readonly List<Particle> particles = new List<Particle>();

        public int ParticleCount { get { return particles.Count; } }

        void Awake() { instance = this; }

        // Life rule: a duration above 10 is a count of frames at 60 fps (320 -> 5.33 s), otherwise
        // it is in seconds.
        public void CreateParticle(Vector2 position, Color color, float duration, Vector2 scale, ParticleBuilder builder)
        {
            particles.Add(new Particle
            {
                position = position, color = color, scale = scale,
                velocity = builder.velocity, damp = builder.velocityDampModifier,
                life = duration > 10 ? duration / 60f : duration
            });
        }

        // Each frame a particle moves by its velocity, the velocity is multiplied by the damping,
        // and the particle is dropped once its life is over.
        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Particle p in particles)
            {
                p.position += p.velocity;
                p.velocity *= p.damp;
                p.life -= dt;
            }
            particles.RemoveAll(p => p.life <= 0);
        }
    }

    public static class StaticExtensions
    {
        public static class Color
        {
            // h runs 0..6 (one unit per 60 degrees: 0 red, 2 green, 4 blue), s and v 0..1.
            public static UnityEngine.Color FromHSV(float h, float s, float v)
            {
                h = (h % 6 + 6) % 6;
                float c = v * s, x = c * (1 - Math.Abs(h % 2 - 1)), m = v - c;
                float r, g, b;
                switch ((int)h)
                {
                    case 0: r = c; g = x; b = 0; break;
                    case 1: r = x; g = c; b = 0; break;
                    case 2: r = 0; g = c; b = x; break;
                    case 3: r = 0; g = x; b = c; break;
                    case 4: r = x; g = 0; b = c; break;
                    default: r = c; g = 0; b = x; break;
                }
                return new UnityEngine.Color(r + m, g + m, b + m, 1);
            }
        }

        public static class Random
        {
            // A random direction with a length between minLength and maxLength.
            public static Vector2 RandomVector2(float minLength, float maxLength)
            {
                float angle = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
                float length = UnityEngine.Random.Range(minLength, maxLength);
                return new Vector2(MathF.Cos(angle) * length, MathF.Sin(angle) * length);
            }
        }
    }
}
