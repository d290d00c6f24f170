using System;

namespace CalriRa.Core.Interfaces
{
    /// <summary>
    /// Raw IntPtr parameters leave marshalling the share buffer to the caller.
    /// </summary>
    public interface IWin32Api
    {

        /// <summary>
        /// Creates the share specified by the shareInfo parameters.
        /// </summary>
        int NetShareAdd(string strServer, int dwLevel, IntPtr buf, IntPtr parmerr);

        bool IsWindowsSupported();
    }
}
