/*
 * Base for the add-in's web method executors. It keeps the single argument given at construction
 * and forwards it to the typed Execute override when the base class calls the parameterless
 * Execute. Cryptors come from two static helpers.
 */
using RenneRel.Api.P8Addin.Crypting;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Common.Abstracts;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    public abstract class P8AddinWebRequestExecutor<TWebMethodResult, TWebMethodParameter> : AbstractWebRequestExecutor<TWebMethodResult>
    {
        private readonly TWebMethodParameter _webMethodParameter;
        /// <summary>
        /// Built once per closed generic type when that type is initialized, so
        /// UseInternalEncryption is read then and later config changes do not reach it.
        /// </summary>
        private static readonly CryptorFactory CryptorFactory = new CryptorFactory(Tools.Settings.UseInternalEncryption);

        protected abstract TWebMethodResult Execute(TWebMethodParameter webMethodParameter);

        protected static IMessageCryptor GetSymmetricCryptor(byte[] desKey, byte[] desIv)
        {
            return CryptorFactory.GetSymmetricCryptor(desKey, desIv);
        }

        protected static IMessageCryptor GetAsymmetricCryptor(byte[] cspBlob)
        {
            return CryptorFactory.GetAsymmetricCryptor(cspBlob);
        }

        protected P8AddinWebRequestExecutor(TWebMethodParameter webMethodParameter)
        {
            _webMethodParameter = webMethodParameter;
        }

        protected sealed override TWebMethodResult Execute()
        {
            return Execute(_webMethodParameter);
        }
    }
}
