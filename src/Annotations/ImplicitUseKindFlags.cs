using System;

namespace Bellabex.Modules.Annotations
{
    /// <summary>
    ///     Specify reason for implicit use
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is Access, Assign and InstantiatedWithFixedConstructorSignature combined, which
        /// is 7. InstantiatedNoFixedConstructorSignature, at 8, lies outside it. C# allows this
        /// member to be declared before its parts.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,

        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,

        /// <summary>
        ///     Indicates implicit instantiation of a type with fixed constructor signature.
        ///     That means that type is instantiated by using reflection or something like this
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     Indicates implicit instantiation of a type.
        ///     That means that type is instantiated by using reflection or something like this
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
