using System;

namespace CalreLio.ProjectPublisher.BL
{
    /// <summary>
    /// Shared sentinel values. Compare them with Equals, as CreateResources does with nullable
    /// target ids.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Target id of a resource mapping whose PPM Express resource is created on publish.
        /// </summary>
        public static readonly Guid ResourceToCreateId = new Guid("00000000-0000-0000-0000-000000000001");
    }
}
