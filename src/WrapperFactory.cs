/// <summary>
/// A function that returns an IJsonWrapper instance.
/// </summary>
public delegate IJsonWrapper WrapperFactory();
