/*
 * Carries the result of a run: a code, a payload object, and done and total counts, from which
 * Percent derives a completion percentage.
 */
namespace CommonRegister.Models
{
    class RunInfo
    {
        private int code;
        private int succeedOrDoneCount;
        private int totalCount;
        private object obj;

        public RunInfo()
        {
        }

        /// <summary>
        /// All parameters are optional, but new RunInfo() binds to the parameterless constructor.
        /// </summary>
        public RunInfo(int code = 0, object obj = default, int succeedOrDoneCount = 0, int totalcount = 0)
        {
            Code = code;
            TotalCount = totalcount;
            Obj = obj;
            SucceedOrDoneCount = succeedOrDoneCount;
        }

        public int Code
        {
            get => code;

            set => code = value;
        }
        public int SucceedOrDoneCount
        {
            get => succeedOrDoneCount;

            set => succeedOrDoneCount = value;
        }
        /// <summary>
        /// TotalCount is the divisor of Percent: 3 done of 4 gives 75. A zero total gives NaN or
        /// infinity rather than an exception, because the division is done in double.
        /// </summary>
        public int TotalCount
        {
            get => totalCount;

            set => totalCount = value;
        }
        public object Obj
        {
            get => obj;

            set => obj = value;
        }
        /// <summary>
        /// 完成比例
        /// </summary>
        public double Percent => (double)SucceedOrDoneCount / (double)TotalCount * 100;
    }
}
