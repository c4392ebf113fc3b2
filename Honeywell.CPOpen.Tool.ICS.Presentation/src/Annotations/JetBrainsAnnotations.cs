using System;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Annotations
{
    /// <summary>
    /// Specifies the details of implicitly used symbol.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>Default value.</summary>
        Default = Itself,

        /// <summary>Means that the attributed symbol has some implicit usage.</summary>
        Itself = 1,

        /// <summary>Means that the symbol members having some implicit usage.</summary>
        Members = 2,

        /// <summary>Means that the symbol itself and its members having some implicit usage.</summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Member can be considered used if this is access to a member</summary>
        Access = 1,

        /// <summary>Member can be considered used if it has assignment to it</summary>
        Assign = 2,

        /// <summary>Member can be considered used if it has instatiation with fixed ctor signature 
        /// like constructor's call new Foo() or simular patterns where constructor has 0 parameters</summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>Member can be considered used if it has instatiation like constructor's call new Foo() 
        /// or simular patterns. Use this constant only for backward-compatibility, 
        /// use InstantiatedWithFixedConstructorSignature instead.</summary>
        InstantiatedNoFixedConstructorSignature = 8,

        /// <summary>Default is shorthand for combination: Assing or Access or InstantiatedWithFixedConstructorSignature</summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature
    }

    /// <summary>
    /// Specifies assertion type. If the assertion method argument satisfies 
    /// the condition, then execution continues. Otherwise, execution is assumed to be halted
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Marked parameter should be evaluated to true
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        /// Marked parameter should be evaluated to false
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        /// Marked parameter should be evaluated to null value
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// Marked parameter should be evaluated to not null value
        /// </summary>
        IS_NOT_NULL = 3
    }

    /// <summary>
    /// Specifies the kind of access made to a collection.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>Method does not use or modify content of the collection.</summary>
        None = 0,

        /// <summary>Method only reads content of the collection but does not modify it.</summary>
        Read = 1,

        /// <summary>Method can change content of the collection but does not add new elements.</summary>
        ModifyExistingContent = 2,

        /// <summary>Method can add new elements to the collection.</summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
