using System;
using System.ServiceModel;
using RenneRel.Diagnostics;

namespace RenneRel.Common.Abstracts
{
    /// <summary>
    /// Runs one web method. SafeExecute gives the result as an object; a failure is logged and
    /// reaches the caller as the fault that the services declare ([FaultContract(typeof(string))]),
    /// carrying the failure's message.
    /// </summary>
    public abstract class AbstractWebRequestExecutor<TResult>
    {
        protected abstract TResult Execute();

        public object SafeExecute()
        {
            try
            {
                return Execute();
            }
            catch (Exception exception)
            {
                RenneRelLog.Error(string.Format("{0} failed.", GetType().Name), exception);
                throw new FaultException<string>(exception.Message, new FaultReason(exception.Message));
            }
        }
    }
}
