using JalbeBex.Base;

namespace Solvitix.Syralor.Client.Buyer.Login.Classes
{
    /// <summary>
    /// Asks for the version or the zip of a packaged program.
    /// </summary>
    public class GetProjectZipIn : ApiModelBase
    {
        /// <summary>
        /// The program's code (SysConf.ProjectCode).
        /// </summary>
        public string ProjectName { get; set; }
    }

    /// <summary>
    /// The current version of a packaged program.
    /// </summary>
    public class GetProjectVersionOut : ApiModelBase
    {
        /// <summary>
        /// A System.Version string.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 1 when the program must be downloaded again whatever version is installed.
        /// </summary>
        public int IsForcedUpdate { get; set; }
    }
}
