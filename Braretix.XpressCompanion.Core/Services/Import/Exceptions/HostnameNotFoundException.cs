using System;

namespace Braretix.XpressCompanion.Core.Services.Import.Exceptions
{
    /// <summary>
    /// Exception raised when no hostname header found while importing CSV.
    /// </summary>
    public class HostnameNotFoundException : Exception
    {
    }
}
