/*
 * Resamples a line of samples to a new length by area averaging, in byte and float versions that
 * share the same logic. Each output cell covers inlen/outlen input samples, and an input sample
 * that straddles two cells is split between them by weight. Equal lengths are a plain copy that
 * returns 1, and resampling returns 0.
 */
using System;

namespace QUALABEX
{
    public class StrMidle
    {
        /// <summary>
        /// t0 is the part of the current output cell still to fill and t1 the unused part of
        /// input[n]; the smaller is added with that weight, and a full cell is scaled by ss back to
        /// an average. Example with inlen 4, outlen 2 and input 10,20,30,40: cell 0 is (10+20)·0.5
        /// = 15 and cell 1 is 35.
        /// </summary>
        public static int Str_midle(byte[] input, byte[] output, int inlen, int outlen)
        {
            int i, n;
            double ss, p1, def;
            ss = (double)outlen / inlen;
            p1 = 1.0 / ss;
            double t1, t0;
            t0 = p1; t1 = 1.0; def = 0;
            if (inlen == outlen)
            {
                Array.Copy(input,output,inlen);
                return 1;
            }
            n = 0; i = 0;
            while ((i < outlen) && (n < inlen))
            {
                if (t1 < t0)
                {
                    def += input[n] * t1;
                    t0 -= t1;
                    t1 = 1;
                    n++;
                    continue;
                }
                def += input[n] * t0;
                output[i] = (byte)(def * ss);
                def = 0;
                t1 -= t0;
                t0 = p1;
                i++;
                continue;
            }
            // However the loop ends, the last cell becomes a copy of the one before it, so the
            // example above ends as 15,15.
            output[outlen-1] = output[outlen-2];
            return 0;
        }

        /// <summary>
        /// Same steps as the byte version, but results are stored as float without truncation.
        /// </summary>
        public static int Str_midle(float[] input, float[] output, int inlen, int outlen)
        {
            int i, n;
            double ss, p1, def;
            ss = (double)outlen / inlen;
            p1 = 1.0 / ss;
            double t1, t0;
            t0 = p1; t1 = 1.0; def = 0;
            if (inlen == outlen)
            {
                Array.Copy(input, output, inlen);
                return 1;
            }
            n = 0; i = 0;
            while ((i < outlen) && (n < inlen))
            {
                if (t1 < t0)
                {
                    def += input[n] * t1;
                    t0 -= t1;
                    t1 = 1;
                    n++;
                    continue;
                }
                def += input[n] * t0;
                output[i] = (float)(def * ss);
                def = 0;
                t1 -= t0;
                t0 = p1;
                i++;
                continue;
            }
            output[outlen - 1] = output[outlen - 2];
            return 0;
        }
    }
}
