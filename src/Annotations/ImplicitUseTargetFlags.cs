using System;

namespace Bellabex.Modules.Annotations
{
    /// <summary>
    ///     Specify what is considered to be used implicitly when marked
    ///     with <see cref="MeansImplicitUseAttribute" /> or <see cref="UsedImplicitlyAttribute" />
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself, which is 1. WithMembers is 3, the union of Itself and Members.
        /// </summary>
        Default = Itself,

        /// <summary>Only entity marked with attribute considered used</summary>
        Itself = 1,

        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,

        /// <summary>Entity marked with attribute and all its members considered used</summary>
        WithMembers = Itself | Members
    }
}
