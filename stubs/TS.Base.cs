// Stand-in for the host's TS.Base library: the logging and analytics ports that the two parts
// call. Interfaces only; the host program hands the implementations in (InitLogger, InitGABase).
using System;

namespace TS.Base
{
    public interface ILogBase
    {
        void Log(string msg);

        void Log(object obj);

        void Info(string format, params object[] args);

        void Error(string msg, Exception ex);
    }

    public interface IGABase
    {
        void SendGAReport(int productType, string gaAccount, string gaAccountKey, string category, string action, string label, bool flag);
    }

    public enum ProductType
    {
        Purchase
    }
}
