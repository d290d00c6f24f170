using System.Collections.Generic;
using System.Xml.Linq;

namespace CalriRa.Core
{
    /// <summary>
    /// Update and server modes are separate flags, so both can be true at the same time.
    /// </summary>
    public interface IProductOperations
    {
        /// <summary>
        /// If true, then it is an update installation
        /// </summary>
        bool UpdateMode { get; set; }

        /// <summary>
        /// If true, then it is a server installation
        /// </summary>
        bool IsServer { get; set; }

        /// <summary>
        /// Execute post installation operations
        /// </summary>
        void ExecutePostInstallationOperations(XElement modulesConfig);

        /// <summary>
        /// Gets the previous installed versions of a product, if any.
        /// </summary>
        ICollection<ProductVersion> ProductPreviousVersions { get; }

        Logger Log { get; set; }
    }
}
