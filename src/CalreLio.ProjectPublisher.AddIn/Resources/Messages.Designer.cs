using System.Globalization;
using System.Resources;

namespace CalreLio.ProjectPublisher.AddIn.Resources
{
    /// <summary>
    /// Strongly typed access to the strings of Messages.resx.
    /// </summary>
    public static class Messages
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("CalreLio.ProjectPublisher.AddIn.Resources.Messages", typeof(Messages).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string MessageBoxCaption => ResourceManager.GetString("MessageBoxCaption", Culture);

        public static string PublishModeImportDescription => ResourceManager.GetString("PublishModeImportDescription", Culture);

        public static string PublishModeLinkDescription => ResourceManager.GetString("PublishModeLinkDescription", Culture);

        public static string TooltipAvailableInEnterprisePlan => ResourceManager.GetString("TooltipAvailableInEnterprisePlan", Culture);

        public static string PromptSelectProjectToImport => ResourceManager.GetString("PromptSelectProjectToImport", Culture);

        public static string PromptSelectProjectToLink => ResourceManager.GetString("PromptSelectProjectToLink", Culture);

        public static string LabelImportToExistingProject => ResourceManager.GetString("LabelImportToExistingProject", Culture);

        public static string LabelImportToNewProject => ResourceManager.GetString("LabelImportToNewProject", Culture);

        public static string LabelLinkToExistingProject => ResourceManager.GetString("LabelLinkToExistingProject", Culture);

        public static string LabelLinkToNewProject => ResourceManager.GetString("LabelLinkToNewProject", Culture);

        public static string LabelLinkAlreadyConnected => ResourceManager.GetString("LabelLinkAlreadyConnected", Culture);

        public static string MessageBoxSelectProjectText => ResourceManager.GetString("MessageBoxSelectProjectText", Culture);

        public static string MessageBoxProjectHasTasks => ResourceManager.GetString("MessageBoxProjectHasTasks", Culture);

        public static string MessageBoxUnlinkText => ResourceManager.GetString("MessageBoxUnlinkText", Culture);

        public static string MessageBoxEmptyResourceMapping => ResourceManager.GetString("MessageBoxEmptyResourceMapping", Culture);

        public static string MessageBoxIncompleteResourceMapping => ResourceManager.GetString("MessageBoxIncompleteResourceMapping", Culture);

        public static string MessageBoxEmptyTaskMapping => ResourceManager.GetString("MessageBoxEmptyTaskMapping", Culture);

        public static string InvalidMappingText => ResourceManager.GetString("InvalidMappingText", Culture);

        public static string MessageBoxDuplicateSourceField => ResourceManager.GetString("MessageBoxDuplicateSourceField", Culture);

        public static string MessageBoxDuplicateTargetField => ResourceManager.GetString("MessageBoxDuplicateTargetField", Culture);

        public static string InvalidMappingSourceFieldNotFound => ResourceManager.GetString("InvalidMappingSourceFieldNotFound", Culture);

        public static string InvalidMappingTypeMismatch => ResourceManager.GetString("InvalidMappingTypeMismatch", Culture);

        public static string MessageBoxResetFieldMapping => ResourceManager.GetString("MessageBoxResetFieldMapping", Culture);

        public static string MessageBoxLoadMappingsError => ResourceManager.GetString("MessageBoxLoadMappingsError", Culture);

        public static string MessageBoxLoadFieldMappingSkipped => ResourceManager.GetString("MessageBoxLoadFieldMappingSkipped", Culture);

        public static string MessageBoxUnlinkFailed => ResourceManager.GetString("MessageBoxUnlinkFailed", Culture);

        public static string MessageBoxPublishFailed => ResourceManager.GetString("MessageBoxPublishFailed", Culture);

        public static string MessageBoxClosePublishWindow => ResourceManager.GetString("MessageBoxClosePublishWindow", Culture);
    }
}
