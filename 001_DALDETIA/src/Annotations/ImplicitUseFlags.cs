using System;

namespace DALDETIA.Annotations
{
  /// <summary>
  /// Indicates kinds of usage for the class. Used to suppress the inspection warning.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default value. Equivalent to <see cref="Access"/> with <see cref="Assign"/>. 
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    /// <summary>
    /// Access kind (read or call). 
    /// </summary>
    Access = 1,
    /// <summary>
    /// Assign kind.
    /// </summary>
    Assign = 2,
    /// <summary>
    /// Is instantiated via dependency injection with the minimal parameter 
    /// sets matching <see cref="ConstructorSignatureAttribute"/>, 
    /// <see cref="ImportingConstructorAttribute"/>, annotated constructors, 
    /// default constructor and copy constructor.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>
    /// Is instantiated via a dependency injection framework with any parameter set.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
  }

  /// <summary>
  /// Provides overriding for the <see cref="UsedImplicitlyAttribute"/> for marked methods.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default value. The marked entity is used implicitly. 
    /// Setting it explicitly has the same meaning as not setting it. 
    /// </summary>
    Default = Itself,
    /// <summary>
    ///  The marked entity is used implicitly. 
    /// Setting it explicitly has the same meaning as not setting it.
    /// </summary>
    Itself = 1,
    /// <summary>
    /// Members of the marked entity are used implicitly. 
    /// </summary>
    Members = 2,
    /// <summary>
    /// The marked entity is used implicitly but not its members. 
    /// Setting it explicitly has the same meaning as not setting it.
    /// </summary>
    WithMembers = Itself | Members
  }
}
