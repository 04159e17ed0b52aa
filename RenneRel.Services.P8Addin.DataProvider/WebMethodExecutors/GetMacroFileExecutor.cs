/*
 * Serves one macro file to a validated user. The XML request is deserialized and decrypted with
 * the private communication key into a user id, file name, key and IV. The user is then checked,
 * and the file bytes are encrypted with the request's symmetric key and IV and returned as a
 * string.
 */
using System;
using RenneRel.Api.P8Addin;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    internal class GetMacroFileExecutor : P8AddinWebRequestExecutor<string, byte[]>
    {
        public GetMacroFileExecutor(byte[] encryptedXmlForGettingP8MacroFile) : base(encryptedXmlForGettingP8MacroFile)
        {
        }

        protected override string Execute(byte[] encryptedXmlForGettingP8MacroFile)
        {
            if (encryptedXmlForGettingP8MacroFile == null)
                throw new ArgumentNullException("encryptedXmlForGettingP8MacroFile");

            EncryptedGetFileInfo encryptedInfo = XmlStructureSerializer<EncryptedGetFileInfo>.Deserialize(encryptedXmlForGettingP8MacroFile);

            GetFileInfo getP8MacroFileInfo = GetFileInfoFactory.Decrypt(encryptedInfo,
                                                                        GetAsymmetricCryptor(Resources.PrivateCommunicationKey));

            string userId = getP8MacroFileInfo.UserId;

            P8AddinUserIdProvider.CheckUserValidity(userId);

            // Fetching also records the download, which hides the file from later listings until
            // it is regenerated.
            byte[] fileData = P8MacroFileProvider.GetFile(userId, getP8MacroFileInfo.FileName);

            var symmetricCryptor = GetSymmetricCryptor(getP8MacroFileInfo.Key, getP8MacroFileInfo.Iv);
            return symmetricCryptor.Encrypt(fileData);
        }
    }
}
