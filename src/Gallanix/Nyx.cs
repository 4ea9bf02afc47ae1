/*
 * Draws all random values from one shared System.Random: uniform floats, integer and float ranges,
 * normal samples, points in or on circles and spheres, and list picks. Every sampling helper first
 * calls InitializeIfNot, which seeds from the current Unix time in seconds unless Initialize has
 * already run, so calling Initialize with a fixed seed before any draw makes the sequence
 * repeatable. Calling Initialize again replaces the generator and restarts from the new seed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace Gallanix
{
    public static class Nyx
    {

        public static System.Random random;
        public static bool initialized = false;

        public static void Initialize(int seed, bool logSeed = false)
        {
            random = new System.Random(seed);
            if (logSeed)
                Debug.Log("Seed: " + seed);
            // Once set, InitializeIfNot leaves this seed in place.
            initialized = true;
        }

        public static void InitializeIfNot()
        {
            if (!initialized)
            {
                // number of seconds since epoch
                int seed = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
                // Seconds since 1970 cast to int, so two starts within the same second get the
                // same seed.
                Initialize(seed);
            }
        }

        // [0, 1), inclusive 0, exclusive 1
        public static float value
        {
            get
            {
                InitializeIfNot();
                // A double just below 1 rounds up to 1f; the largest float below 1 takes its place.
                return Math.Min((float)random.NextDouble(), 0.99999994f);
            }
        }

        // Follows a normal distribution (Mu, StdDev) <=> (mean, standardDeviation)
        public static float Normal(float mean = 0, float stdDev = 1)
        {
            InitializeIfNot();
            // Box-Muller transform: u1 = 1 - value lies in (0, 1], so Log(u1) stays finite, and
            // the result is a standard normal sample that is then scaled by stdDev and shifted by
            // mean.
            float u1 = 1f - value,
                  u2 = 1f - value;

            float result = (float)(System.Math.Sqrt(-2 * System.Math.Log(u1)) * System.Math.Sin(2 * System.Math.PI * u2));
            return mean + stdDev * result;
        }

        // Follows a normal distribution (Mu, StdDev) <=> (mean, standardDeviation)
        public static int IntNormal(int mean = 0, int stdDev = 5)
        {
            InitializeIfNot();
            // Same sample as Normal, then floored toward negative infinity: 2.7 gives 2 and -0.3
            // gives -1.
            float u1 = 1f - value,
                  u2 = 1f - value;

            float result = (float)(System.Math.Sqrt(-2 * System.Math.Log(u1)) * System.Math.Sin(2 * System.Math.PI * u2));
            return (int)System.Math.Floor(mean + stdDev * result);
        }

        // Exclusive max
        public static float Range(float min, float max)
        {
            InitializeIfNot();
            // Maps value in [0, 1) linearly onto [min, max); Range(2f, 6f) with value 0.5 gives 4.
            return value * (max - min) + min;
        }

        // Exclusive max
        public static int Range(int min, int max)
        {
            InitializeIfNot();
            // Range(0, 3) yields 0, 1 or 2. If min equals max it always returns min; if max is
            // less than min the result falls in (max, min]. min is added after the floor, since
            // adding it as a float can round up to max.
            return (int)Math.Floor(Range(0f, (float)(max - min))) + min;
        }

        public static Vector2 InsideUnitCircle
        {
            get
            {
                InitializeIfNot();
                float angle = 2 * Mathf.PI * value;
                // Summing two uniforms and folding sums above 1 back gives a radius whose density
                // grows linearly with r, which spreads points evenly over the disc's area rather
                // than bunching them at the centre; 0.7 + 0.6 = 1.3 folds to 0.7.
                float r = value + value;
                r = (r > 1) ? 2 - r : r;
                return new Vector2((float)(r * System.Math.Cos(angle)), (float)(r * System.Math.Sin(angle)));
            }
        }

        public static Vector2 InsideCircle(float radius)
        {
            InitializeIfNot();
            return InsideUnitCircle * radius;
        }

        public static Vector3 InsideUnitCircleV3
        {
            get
            {
                InitializeIfNot();
                // Puts the disc in the XY plane with z = 0.
                Vector2 vec = InsideUnitCircle;
                return new Vector3(vec.x, vec.y, 0);
            }
        }

        public static Vector3 InsideCircleV3(float radius)
        {
            InitializeIfNot();
            return InsideUnitCircleV3 * radius;
        }

        public static Vector2 OnUnitCircle
        {
            get
            {
                InitializeIfNot();
                // Normalizing a point inside the disc projects it onto the rim, and since its
                // angle is uniform, so is the rim point.
                return InsideUnitCircle.normalized;
            }
        }

        public static Vector2 OnCircle(float radius)
        {
            InitializeIfNot();
            return OnUnitCircle * radius;
        }

        public static Vector3 OnUnitCircleV3
        {
            get
            {
                InitializeIfNot();
                return InsideUnitCircleV3.normalized;
            }
        }

        public static Vector3 OnCircleV3(float radius)
        {
            InitializeIfNot();
            return OnUnitCircleV3 * radius;
        }

        public static Vector3 InsideSphere(float radius)
        {
            InitializeIfNot();
            // Three independent normal draws give a uniformly random direction; dividing by their
            // length n makes it unit length, and scaling by radius times the cube root of a
            // uniform value spreads points evenly through the ball's volume, so value 0.125 lands
            // at about half the radius.
            float x = Nyx.Normal(),
                  y = Nyx.Normal(),
                  z = Nyx.Normal();
            Vector3 vec = new Vector3(x, y, z);
            float d = (float)Math.Pow(value, 0.3333f);
            float n = (float)Math.Sqrt((x * x) + (y * y) + (z * z));
            return ((radius * d) / n) * vec;
        }

        public static Vector3 InsideUnitSphere
        {
            get
            {
                InitializeIfNot();
                return InsideSphere(1);
            }
        }

        public static Vector3 OnUnitSphere
        {
            get
            {
                InitializeIfNot();
                // Normalizing pushes the interior point out to the surface along its random
                // direction.
                return InsideUnitSphere.normalized;
            }
        }

        public static Vector3 OnSphere(float radius)
        {
            InitializeIfNot();
            return OnUnitSphere * radius;
        }

        public static T Choice<T>(this List<T> l)
        {
            InitializeIfNot();
            // Range(0, Count) gives each index from 0 to Count - 1 an equal chance; an empty list
            // yields index 0 and the indexer throws.
            return l[Range(0, l.Count)];
        }

        public static T Choice<T>(this T[] a)
        {
            InitializeIfNot();
            // Same for arrays; an empty array throws IndexOutOfRangeException.
            return a[Range(0, a.Length)];
        }

        // Takes a list of weighted objects and randomly selects based on weight
        public static UnityEngine.Object WeightedChoice(this List<WeightedRandomObject> wrl)
        {
            InitializeIfNot();
            int weightSum = 0;
            foreach (WeightedRandomObject wr in wrl)
            {
                weightSum += wr.weight;
            }

            // Random between [1 - weightSum]
            int pick = Range(1, weightSum + 1);

            // Each entry owns a slice of the running sum as wide as its weight: with weights 3 and
            // 1, pick 1 to 3 returns the first object and 4 the second. An entry of weight 0 owns
            // no slice and is never returned.
            int weight = 0;
            foreach (WeightedRandomObject wr in wrl)
            {
                weight += wr.weight;

                if (pick <= weight)
                    return wr.value;
            }
            // Reached when nothing matches, as with an empty list, where weightSum 0 gives pick 1.
            return null;
        }
    }
}
