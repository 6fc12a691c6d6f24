/*
 * Help link constants; the field-mapping link appends a page path to the base.
 */
namespace CalreLio.ProjectPublisher.AddIn
{
    public static class Consts
    {
        public const string HelpUrl = "https://help.vendor.example/project-publisher";
        public const string FieldMappingHelpUrl = HelpUrl + "/2311717";
    }
}
