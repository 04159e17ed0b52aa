/*
 * Returns a cable configuration descriptor to a validated add-in user, encrypted for that user.
 * The XML request is deserialized and decrypted with the private communication key into a user id,
 * a configuration id, and a symmetric key and IV. After the user check, the descriptor is looked
 * up, serialized to XML and encrypted with that key and IV.
 */
using System;
using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Addin.Tools;
using RenneRel.Services.P8Addin.DataProvider.Properties;
using RenneRel.Services.P8Addin.DataProvider.Tools;

namespace RenneRel.Services.P8Addin.DataProvider.WebMethodExecutors
{
    public class GetCableConfigurationDescriptorExecutor : P8AddinWebRequestExecutor<string, byte[]>
    {
        public GetCableConfigurationDescriptorExecutor(byte[] encryptedXmlForGettingCableConfigurationDescriptor) : base(encryptedXmlForGettingCableConfigurationDescriptor)
        {
        }

        protected override string Execute(byte[] encryptedXmlForGettingCableConfigurationDescriptorInfo)
        {
            if (encryptedXmlForGettingCableConfigurationDescriptorInfo == null)
                throw new ArgumentNullException("encryptedXmlForGettingCableConfigurationDescriptorInfo");

            EncryptedGetCableConfigurationDescriptorInfo encryptedInfo =
                XmlStructureSerializer<EncryptedGetCableConfigurationDescriptorInfo>.Deserialize(encryptedXmlForGettingCableConfigurationDescriptorInfo);

            GetCableConfigurationDescriptorInfo getCableConfigurationDescriptorInfo =
                GetCableConfigurationDescriptorFactory.Decrypt(encryptedInfo, GetAsymmetricCryptor(Resources.PrivateCommunicationKey));

            string userId = getCableConfigurationDescriptorInfo.UserId;

            // This check runs before the lookup, so an unknown or not yet validated user is
            // stopped with the validation error.
            P8AddinUserIdProvider.CheckUserValidity(userId);

            CableConfigurationDescriptor cableConfigurationDescriptor =
                P8CableConfigurationDescriptorProvider.GetCableConfigurationDescriptor(userId, getCableConfigurationDescriptorInfo.ConfigurationId);

            var encryptor = GetSymmetricCryptor(getCableConfigurationDescriptorInfo.Key, getCableConfigurationDescriptorInfo.Iv);

            return encryptor.Encrypt(XmlStructureSerializer<CableConfigurationDescriptor>.Serialize(cableConfigurationDescriptor));
        }
    }
}
