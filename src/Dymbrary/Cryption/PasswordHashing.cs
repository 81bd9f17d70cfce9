using System;

namespace Dymbrary.Cryption
{
    public static class PasswordHashing
    {
        /// <summary>
        /// True when both arrays hold the same bytes (or both are null). Every byte of the shorter length is
        /// compared, so the time taken does not tell where the first difference is.
        /// </summary>
        public static bool SequenceEquals(byte[] first, byte[] second)
        {
            if (first == null || second == null)
                return first == second;

            int difference = first.Length ^ second.Length;
            for (int i = 0; i < Math.Min(first.Length, second.Length); i++)
                difference |= first[i] ^ second[i];
            return difference == 0;
        }
    }
}
