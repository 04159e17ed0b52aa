/*
 * Lists a user's macro-file configurations and serves the generated macro files from disk. Both
 * public methods resolve the user by GUID and walk MacroFileInfos, mapping each configuration id
 * to a file name that getFullMacroFilePath turns into an .ema path. The listing hides entries
 * whose file was downloaded after it was generated, and GetFile stamps the download time. As a
 * result, a file drops out of the list once fetched and reappears when it is regenerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;
using Castle.ActiveRecord.Framework;
using Quadato.Core.DataBase.Mappings.Ordering;
using Quadato.Core.DataBase.Mappings.P8Addin;
using RenneRel.Api.P8Addin.Template;
using RenneRel.Common.BusinessRules;
using RenneRel.Services.P8Addin.DataProvider.WebContracts;

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    internal static class P8MacroFileProvider
    {
        /// <summary>
        /// Filled on the first call to getPlugEndingName and only read afterwards; it is set only once
        /// it is full, so concurrent requests never see or write a half-filled table. It is keyed by
        /// the numeric EndingType value.
        /// </summary>
        private static volatile Dictionary<int, string> PLUG_ENDING_NAMES;

        /// <summary>
        /// A null ending gives the Unknown string unchanged. Otherwise the type is mapped through
        /// the table, with unlisted types falling back to UnknownPlugType, and passed through
        /// CreateTemplateString. If there are pin/pole/wire assignments, their count is appended.
        /// For example, a Signal ending with 4 assignments yields the Signal template string, a
        /// space, 4, a hyphen and the Pin template string.
        /// </summary>
        private static string getPlugEndingName(PlugEnding plugEnding)
        {
            // Two requests may each find the table null and build one; both hold the same entries,
            // so whichever is stored last serves equally.
            if (PLUG_ENDING_NAMES == null)
            {
                var plugEndingNames = new Dictionary<int, string>();
                plugEndingNames[(int)EndingType.Signal] = KnownTemplateStrings.Signal;
                plugEndingNames[(int)EndingType.Power] = KnownTemplateStrings.Power;
                plugEndingNames[(int)EndingType.Rectangle] = KnownTemplateStrings.Rectangle;
                plugEndingNames[(int)EndingType.DSub] = KnownTemplateStrings.DSub;
                plugEndingNames[(int)EndingType.FreeWire] = KnownTemplateStrings.FreeWire;
                plugEndingNames[(int)EndingType.Crimp] = KnownTemplateStrings.PxCHtp;
                PLUG_ENDING_NAMES = plugEndingNames;
            }

            if (plugEnding == null)
                return KnownTemplateStrings.Unknown;

            int plugEndingType = plugEnding.EndingType;
            string endingTypeName = "";
            if (PLUG_ENDING_NAMES.ContainsKey(plugEndingType))
                endingTypeName = PLUG_ENDING_NAMES[plugEndingType];
            else
                endingTypeName = KnownTemplateStrings.UnknownPlugType;
            endingTypeName = TemplateStringFactory.CreateTemplateString(endingTypeName);

            int numInlets = plugEnding.PinPoleWireAssignments.Count;
            if (numInlets > 0)
                return string.Format("{0} {1}-{2}", endingTypeName, numInlets, TemplateStringFactory.CreateTemplateString(KnownTemplateStrings.Pin));

            return endingTypeName;
        }

        public static ConfigurationInfoWebContract[] GetAvailableUserConfigurations(string userId)
        {
            Guid userGuid = new Guid(userId);

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (user == null)
                throw new ArgumentException(string.Format("The provided userId is unrecognized: '{0}'.", userId));

            List<ConfigurationInfoWebContract> fileInfos = new List<ConfigurationInfoWebContract>();

            foreach (P8AddinPlugConfiguration configuration in user.MacroFileInfos)
            {
                string fileName = RenneRelFileNames.GetP8MacroFileNameWithoutExtension(configuration.IdForUser);

                // An entry counts as generated only when it is flagged so and its .ema file exists
                // on disk. A flagged entry whose file is missing is still listed, with
                // IsMacroFileGenerated false.
                bool isMacroFileGenerated = configuration.IsP8Generated && File.Exists(getFullMacroFilePath(fileName));

                // Example: an entry generated at 10:00 and downloaded at 10:05 is skipped. If it
                // is regenerated at 10:10, it is listed again. Entries never downloaded, or not
                // generated, are always listed.
                bool alreadyDownloaded = isMacroFileGenerated && configuration.TimeFileLastDownloaded != null
                                         && configuration.TimeFileGenerated < configuration.TimeFileLastDownloaded;

                if (alreadyDownloaded)
                    continue;

                ConfigurationInfoWebContract fileInfo = new ConfigurationInfoWebContract();
                fileInfo.IdForP8 = configuration.IdForUser;
                fileInfo.FileName = fileName;
                fileInfo.FileGeneratedTime = configuration.TimeFileGenerated;
                fileInfo.UserConfigurationDescription = configuration.Description;
                fileInfo.ConfigurationDescription = createCableConfigurationName(configuration);
                fileInfo.MaterialNumber = configuration.MaterialNumber;
                fileInfo.IsMacroFileGenerated = isMacroFileGenerated;

                fileInfos.Add(fileInfo);
            }

            return fileInfos.ToArray();
        }

        /// <summary>
        /// The result takes the form &lt;article number&gt;&lt;left ending&gt;&lt;right ending&gt;,
        /// using the Unknown string when there is no cable info.
        /// </summary>
        private static string createCableConfigurationName(P8AddinPlugConfiguration configuration)
        {
            CableInfo cableInfo = configuration.CableInfo;
            string cableArticleNumber = cableInfo == null ? KnownTemplateStrings.Unknown : cableInfo.ArticleNumber;

            string leftEndingName = getPlugEndingName(configuration.LeftEnding);
            string rightEndingName = getPlugEndingName(configuration.RightEnding);

            return String.Format("<{0}><{1}><{2}>", cableArticleNumber, leftEndingName, rightEndingName);
        }

        public static byte[] GetFile(string userId, string name)
        {
            Guid userGuid = new Guid(userId);

            P8AddinUser user = P8AddinUser.FindByUserId(userGuid);

            if (user == null)
                throw new ArgumentException(string.Format("The provided userId is unrecognized: '{0}'.", userId));


            P8AddinPlugConfiguration configurationFound = null;
            foreach (P8AddinPlugConfiguration configuration in user.MacroFileInfos)
            {
                string fileName = RenneRelFileNames.GetP8MacroFileNameWithoutExtension(configuration.IdForUser);

                // The same name derivation as the listing's FileName is used, so a client can pass
                // back a listed FileName as is.
                if (fileName != name)
                    continue;

                configurationFound = configuration;
                break;
            }

            if (configurationFound == null || !configurationFound.IsP8Generated)
                throw new ArgumentException(string.Format("The provided file name is not available for this session:\n\tSessionId: '{0}'\n\tFilename: '{1}'\n\tFull filename: '{2}'",
                    userId, name, getFullMacroFilePath(name)));


            // The file is read before the download is recorded, so a missing or empty file throws
            // and leaves the time and count untouched.
            byte[] fileBytes = getFileBytes(name);

            configurationFound.TimeFileLastDownloaded = DateTime.Now;
            configurationFound.DownloadCount++;
            configurationFound.Save();

            return fileBytes;
        }

        private static byte[] getFileBytes(string fileName)
        {
            string fullFileName = getFullMacroFilePath(fileName);

            FileInfo fileInfo = new FileInfo(fullFileName);

            // An empty file is treated like a missing one: a console note is written, then
            // FileNotFoundException is thrown.
            if (!fileInfo.Exists || fileInfo.Length == 0)
            {
                Console.WriteLine("P8MacroFileProvider: File not available although it was requested for download: '{0}'", fullFileName);
                throw new FileNotFoundException(fullFileName);
            }

            using (FileStream sourceFileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader binaryReader = new BinaryReader(sourceFileStream))
                {
                    return binaryReader.ReadBytes((int)sourceFileStream.Length);
                }
            }
        }

        private static string getFullMacroFilePath(string fileName)
        {
            // ChangeExtension adds .ema or replaces any extension. For example, abc with a
            // relative setting Macros becomes abc.ema under Macros, beneath the application's
            // physical path; an absolute setting is used as is.
            fileName = Path.ChangeExtension(fileName, ".ema");
            string filePathName = Path.Combine(Settings.GeneratedMacroDestinationPath, fileName);

            if (!Path.IsPathRooted(filePathName))
                filePathName = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, filePathName);

            return filePathName;
        }
    }
}
