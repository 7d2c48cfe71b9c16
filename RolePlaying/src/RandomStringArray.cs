using System;

namespace RolePlaying
{
    static class RandomStringArray
    {
        static Random random = new Random();

        /// <summary>
        /// Returns the same strings in a random order, leaving the given array as it is.
        /// </summary>
        public static string[] RandomizeStrings(string[] strings)
        {
            string[] randomized = (string[])strings.Clone();
            for (int i = randomized.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                string swap = randomized[i];
                randomized[i] = randomized[j];
                randomized[j] = swap;
            }
            return randomized;
        }
    }
}
