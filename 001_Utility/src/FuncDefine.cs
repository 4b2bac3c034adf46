/*
 * Declares Action delegates taking none, two, three or four arguments, Func delegates taking zero
 * to four, and two plain curve-record structs. Code under the Utility namespace that names these
 * delegate shapes binds to these declarations rather than to System's.
 */
namespace Utility
{
    public delegate void Action();

    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

    public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

    public delegate void Action<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    public delegate TResult Func<TResult>();

    public delegate TResult Func<T, TResult>(T arg);

    public delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);

    public delegate TResult Func<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T3 arg3);

    public delegate TResult Func<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}

namespace Utility.ServoDataStructure
{
    public struct VCInfo
    {
        public int vcVal;
        public int Axis;
        /// <summary>
        /// Copying a VCInfo copies only this list reference, so both copies share one list.
        /// </summary>
        public System.Collections.Generic.List<double> vcData;
    }

    public struct VirtualCurveInfo
    {
        public int CurveIndex;
        public string CurveName;
        public int CurveVal;
        public int CurveAxis;
    }
}
