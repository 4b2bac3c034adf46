/*
 * Computes a frequency response from two sampled signals and builds the matching frequency axis.
 * DataProcessing_FFT zero-pads both inputs to a power-of-two length. It turns them into Complex
 * arrays and runs the in-place radix-2 transform DataAlgorithm_FFT on each. It then divides the
 * second spectrum by the first, bin by bin, and returns the gain in dB and the phase difference in
 * degrees. Frequency builds the frequency axis separately, using a point count chosen from the
 * device info, and MovingAverage smooths any result list.
 */
using System.Collections.Generic;
using System;
using Utility;

namespace ServoMechanicalProperties
{
    class FFT
    {
        class Complex
        {
            public double R;
            public double I;
        }

        /// <summary>
        /// Computes a / b as (a · conj(b)) / |b|². When b is 0+0i the double divisions do not
        /// throw, and both parts become NaN or infinite.
        /// </summary>
        private static Complex complex_division(Complex a, Complex b)
        {
            return new Complex()
            {
                R = (a.R * b.R + a.I * b.I) / (Math.Pow(b.R, 2) + Math.Pow(b.I, 2)),
                I = (a.I * b.R - a.R * b.I) / (Math.Pow(b.R, 2) + Math.Pow(b.I, 2))
            };
        }

        /// <summary>
        /// Used both for the butterfly product and for stepping the twiddle factor w from one angle
        /// to the next.
        /// </summary>
        private static Complex Diexing_operator(Complex a, Complex b)//复数相乘
        {
            return new Complex()
            {
                R = a.R * b.R - a.I * b.I,
                I =  a.R * b.I + a.I * b.R
            };
        }

        /// <summary>
        /// Returns N evenly spaced points from 0 up to just below freq/2, each rounded to 3
        /// decimals. N is 4096 when the device reports IsDS5C2OfTheSameKind, and 2048 otherwise.
        /// </summary>
        public static List<double> Frequency(double freq)
        {
            var deviceInfo = MachPropertiesComm.GetDeviceInfo();

            List<double> frequency = new List<double>();
            int N;
            if (deviceInfo.IsDS5C2OfTheSameKind)
            {
                N = 4096;
            }
            else
            {
                N = 2048;
            }
            for (int i = 0; i < N; i++)
            {
                // The step is freq/(2N). For example, with freq = 2000 and N = 2048, point 1 is
                // 0.488 and point 1024 is 500.
                double value = i * freq / (N * 2);

                frequency.Add(Math.Round(value, 3));
            }
            return frequency;
        }
        #region 频率响应
        /// <summary>
        /// An in-place decimation-in-time FFT over the first fftN slots of xin; the same array is
        /// returned. fftN must be a power of two of at least 2, and xin must hold at least fftN
        /// non-null entries.
        /// </summary>
        private static Complex[] DataAlgorithm_FFT(Complex[] xin, int fftN)
        {
            int i, j, k;
            int L = 0;
            Complex Temp = new Complex();
            Complex w = new Complex();
            int count = fftN / 2;  //最高位二进制
            int n1 = fftN - 1;
            j = 0;      /*重新排列下标*/
            // Bit-reversal reordering: L holds the bit-reversed index of i, and each pair is
            // swapped once, when i < L. The last index reverses to itself, so the loop stops at
            // fftN - 1.
            for (i = 0; i < n1; i++)
            {
                int k1;
                if (i < L)/*根据最高位交换数据*/
                {
                    Temp = xin[L];
                    xin[L] = xin[i];
                    xin[i] = Temp;
                }
                k1 = count;  /*求出i对应的倒序放在L里面*/
				// Adds 1 to L in reversed bit order: leading ones are cleared from the top bit
				// downward, then the first zero bit is set. With fftN = 8, L goes 0, 4, 2, 6, 1,
				// 5, 3.
				for ( ; k1 <= L; L -= k1, k1 /= 2) 
				{
				}
				L += k1;
            }
            //FFT算法
            //确定迭代次数
            int Next = fftN;
            k = 1;
            // Counts k = log2(fftN). For fftN = 8, Next goes 4, 2, 1, so k ends at 3 stages.
            while ((Next = Next / 2) != 1)
            {
                k++;
            }
            for (i = 1; i <= k; i++)
            {
                int F_jiange = 2 << (i - 1);      //蝶形运算相距2的几次幂个点  2<<表示乘以2   2>>表示除以2
                int F_count = F_jiange / 2;      //蝶形运算的组数
                w.R = 1;      //幅角为0的的权系数
                w.I = 0;
                //求权系数，2/m相当于除以2的m次幂
                Complex Temp_W = new Complex();
                // The twiddle step is e^(-jπ/F_count), so after F_count steps w has turned through
                // -π. In stage 1 F_count is 1, so w only takes the value 1.
                Temp_W.R = Math.Cos(Math.PI / F_count);
                Temp_W.I = -Math.Sin(Math.PI / F_count);
                L = 0;
                for (j = 0; j <= F_count - 1; j++)  //根据每一级中的碟形运算的组数进行循环
                {
                    for (int q = j; q <= fftN - 1; q += F_jiange)
                    {
                        //乘法优化简化模型Temp=xin[J+L]*w
                        int h = q + F_count;
                        // Temp = x[h]·w is computed before either slot changes. x[h] is written
                        // first because it needs the old x[q].
                        Temp = Diexing_operator(xin[h], w);
                        //Temp是存储运算后的数
                        xin[h].R = xin[q].R - Temp.R;
                        xin[h].I = xin[q].I - Temp.I;
                        xin[q].R = xin[q].R + Temp.R;
                        xin[q].I = xin[q].I + Temp.I;
                    }
                    // w advances once per butterfly position j, so every group in the stage reuses
                    // the same factor for that j.
                    w = Diexing_operator(w, Temp_W);
                }
            }
            return xin;
        }

        /// <summary>
        /// Returns each element divided by the element count, so the entries of the result add up
        /// to the mean. An empty list gives an empty array.
        /// </summary>
        private static double[] YW_to_Mean(IList<double> sz)
        {
            int count = sz.Count;
            double[] yz = new double[count];
            for (int i = 0; i < count; i++)
            {
                yz[i] = sz[i] / count;
            }
            return yz;
        }

        /// <summary>
        /// Wraps each real sample as a new Complex with a zero imaginary part, one object per slot,
        /// so the FFT can mutate them independently.
        /// </summary>
        private static Complex[] YW_to_ComplexYW(IList<double> sz)
        {
            int length = sz.Count;
            Complex[] cy = new Complex[length];

            for (int i = 0; i < length; i++)
            {
                Complex num = new Complex();
                num.R = sz[i];
                num.I = 0;
                cy[i] = num;
            }
            return cy;
        }

        /// <summary>
        /// data1 is the reference signal and data2 the response. data2 should be at least as long
        /// as data1, because both are indexed up to data1's padded length. The result is a list
        /// holding the gain list [0] and the phase list [1], one entry for each of the first half
        /// of the original (unpadded) sample positions.
        /// </summary>
        public static List<List<double>> DataProcessing_FFT(double[] data1, double[] data2)
        {
            // Taken before padding, so the output length follows the real sample count, not the
            // padded size.
            int count = data1.Length / 2; //求二进制位数
            int N = (int)Math.Floor(Math.Log(data1.Length, 2));
            //FFT算法
            if ((int)Math.Pow(2.0, N) < data1.Length)
            {
                N += 1;
                // Array.Resize fills the new slots with zeros. For example, 3000 samples give a
                // floor log2 of 11. Since 2048 < 3000, N becomes 12, both arrays grow to 4096, and
                // count stays 1500.
                Array.Resize(ref data1, (int)Math.Pow(2.0, N));
                Array.Resize(ref data2, (int)Math.Pow(2.0, N));
            }
            int fftN = (int)Math.Pow(2.0, N); //fftN
            int length = data1.Length;
            double[] YW1 = new double[length]; //数据平坦化
            double[] YW2 = new double[length];
            for (int i = 0; i < length; i++)
            {
                YW1[i] = data1[i];
                YW2[i] = data2[i];
            }
            double[] YZ1 = YW_to_Mean(YW1); //求均值
            double[] YZ2 = YW_to_Mean(YW2);
            for (int i = 0; i < length; i++)
            {
                YW1[i] = YW1[i] - YZ1[i];
                YW2[i] = YW2[i] - YZ2[i];
            }
            Complex[] XW1 = YW_to_ComplexYW(data1);
            Complex[] XW2 = YW_to_ComplexYW(data2);
            XW1 = DataAlgorithm_FFT(XW1, fftN);
            XW2 = DataAlgorithm_FFT(XW2, fftN);
            //计算幅值和相位
            List<List<double>> returnList = new List<List<double>>();
            var vlist = new List<double>();
            var plist = new List<double>();
            // Only bins below half the original length are kept, that is, up to the Nyquist point
            // of the unpadded record.
            for (int i = 0; i < XW1.Length && i < count; i++)
            {
                Complex num = complex_division(XW2[i], XW1[i]);
                // 10·log10(|H|²) equals 20·log10(|H|). A ratio of magnitude 10 gives 20 dB, and a
                // zero bin gives negative infinity.
                vlist.Add(10 * Math.Log10(Math.Pow(num.R, 2) + Math.Pow(num.I, 2)));
                double angle2 = Math.Atan2(XW2[i].I, XW2[i].R);
                double angle1 = Math.Atan2(XW1[i].I, XW1[i].R);
                double roa = (angle2 - angle1) * 180 / Math.PI;
                // The two atan2 results each lie in [-180, 180], so their difference spans ±360.
                // Only values above 180 are wrapped: for example, 270 becomes -90.
                if (roa > 180)
                    roa = roa - 360;
                plist.Add(roa);
            }
            returnList.Add(vlist);
            returnList.Add(plist);
            return returnList;
        }
        /// <summary>
        /// 幅值补正
        /// </summary>
        /// <param name="span"> 样本量 </param>
        public static IEnumerable<double> MovingAverage(double[] data, int span)
        {
            // An even span is reduced by one so the window stays centred. For example, span 4
            // becomes 3, giving i_span 1.
            int i_span;
            if (span % 2 == 1)
            {
                i_span = (span - 1) / 2; //跨度 
            }
            else
            {
                span--;
                i_span = (span - 1) / 2;
            }
            double[] average = new double[data.Length]; //返回平滑数列
            // The data must be longer than the adjusted span; otherwise an ArgumentException is
            // thrown before anything is averaged.
            if (data.Length > span)
            {
                //条件成立，进行移动平均运算
                for (int i = 0; i < data.Length; i++)
                {
                    // Near the start, the window shrinks symmetrically to 2i+1 points. With span 5
                    // on 10 points, i = 0 averages 1 point, i = 1 averages 3, and i = 2 through 7
                    // use the full 5.
                    if (i < i_span)
                    {
                        //数据头部处理，从1,3,5,...

                        average[i] = 0;
                        for (int m = -i; m < i + 1; m++)
                        {
                            // NaN values found in these head windows are overwritten with 0 in the
                            // caller's array itself.
                            if (double.IsNaN(data[i + m]))
                            {
                                data[i + m] = 0;
                            }

                            average[i] += data[i + m];
                        }
                        average[i] = average[i] / (2 * i + 1);
                    }
                    else if (i >= i_span && (data.Length - i) > i_span)
                    {
                        // A full window of span points centred on i, valid while at least i_span
                        // points remain on each side.
                        average[i] = 0;
                        for (int m = -i_span; m < i_span + 1; m++)
                        {
                            average[i] += data[i + m];
                        }
                        average[i] = average[i] / span;
                    }
                    else
                    {
                        //数据尾部处理，..., 5,3,1
                        average[i] = 0;
                        // i_sp is the distance to the last element, so the tail mirrors the head:
                        // on 10 points with span 5, i = 8 averages 3 points and i = 9 averages 1.
                        int i_sp = (data.Length - i - 1);
                        for (int m = -i_sp; m < i_sp + 1; m++)
                        {
                            average[i] += data[i + m];
                        }
                        average[i] = average[i] / (2 * i_sp + 1);
                    }
                }
            }
            else
            {
                throw new ArgumentException("span is bigger than data's count");
            }
            return average;
        }

        private static void DataCorrection(ref Complex[] data)
        {
            double[] d1 = new double[data.Length];
            double[] d2 = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                d1[i] = data[i].R;
                d2[i] = data[i].I;
            }
            int length = d1.Length;
            double[] D1 = new double[length];
            double[] D2 = new double[length];
            for (int i = 0; i < length; i++)
            {
                D1[i] = Math.Abs(d1[i]);
                D2[i] = Math.Abs(d2[i]);
            }
            int num = length / 2;
            double[] Ds1 = new double[num];
            double[] Ds2 = new double[num];
            for (int i = 0; i < num; i++)
            {
                Ds1[i] = D1[i] / num;
                Ds2[i] = D2[i] / num;
            }
            d1 = Ds1;
            d2 = Ds2;
            //重新生成Xn
            Complex[] dataN = new Complex[d1.Length];
            for (int n = 0; n < d1.Length; n++)
            {
                Complex complex = new Complex()
                {
                    R = d1[n],
                    I = d2[n]
                };
                dataN[n] = complex;
            }
            data = dataN;
        }
        #endregion
    }
}
