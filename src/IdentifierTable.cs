/// <summary>
/// Holds sixteen fixed Guid values as public static fields, each parsed from its string before any
/// of them is first read, so callers reach them through the class name and never through an
/// instance.
/// </summary>
public sealed class IdentifierTable
{
  /// <summary>
  /// The constructor sets nothing, because every value lives in static fields shared by all
  /// instances.
  /// </summary>
  public IdentifierTable() {}

  /// <summary>
  /// The Guid string constructor parses this hyphenated form, and a malformed string would throw
  /// during type initialization, leaving every field unreadable.
  /// </summary>
  public static System.Guid Identifier01 = new System.Guid("c3596d9d-04fd-47c9-afba-653ab674ac02");
  public static System.Guid Identifier02 = new System.Guid("730f9b87-6084-431c-8fd1-9b9a181de791");
  public static System.Guid Identifier03 = new System.Guid("3dddaeaa-d122-4aa6-8668-236c7fb5873a");
  public static System.Guid Identifier04 = new System.Guid("d766a970-78ae-486f-8be4-ec92c7b96a85");
  public static System.Guid Identifier05 = new System.Guid("2b8c4aee-3ea6-4abf-92fa-eef059335ad1");
  public static System.Guid Identifier06 = new System.Guid("b4e803be-ad1a-4409-9ca3-7d7852b4ba56");
  public static System.Guid Identifier07 = new System.Guid("02e961fd-16a7-4cfc-a06e-7685a5ed6a39");
  public static System.Guid Identifier08 = new System.Guid("049d678b-57f7-4fa6-8d11-d8e908b8b39d");
  public static System.Guid Identifier09 = new System.Guid("876b365c-f819-4999-ac7b-02b214ffdd76");
  public static System.Guid Identifier10 = new System.Guid("55696e29-9a81-43b7-863f-5ea20c708586");
  public static System.Guid Identifier11 = new System.Guid("e3b1eded-0316-4a94-a42c-55d9e8129654");
  public static System.Guid Identifier12 = new System.Guid("34ce13c8-900c-4672-a091-99ec7f372071");
  public static System.Guid Identifier13 = new System.Guid("b5de05f3-d117-4674-bf00-9b8f1e060200");
  public static System.Guid Identifier14 = new System.Guid("ab84bc00-3bc6-4057-87fb-781c13d3fb6d");
  public static System.Guid Identifier15 = new System.Guid("10f7993b-3133-4857-adcb-93a1693ddcbe");
  /// <summary>
  /// No field refers to another, so adding or reordering entries changes none of the existing
  /// values.
  /// </summary>
  public static System.Guid Identifier16 = new System.Guid("ef1c5e42-b8fb-4cd6-98fa-01fc90342e35");
}
