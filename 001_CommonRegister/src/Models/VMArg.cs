namespace CommonRegister.Models
{
    /// <summary>
    /// 页面方法的参数与返回值
    /// </summary>
    public class VMArg<T1, T2>
    {
        public VMArg(T1 arg)
        {
            Arg = arg;
        }

        public T1 Arg { get; set; }

        public T2 ReturnObj { get; set; }
    }
}
