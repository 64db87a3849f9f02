/// <summary>
/// A callback with no arguments and no result, run when invoked.
/// </summary>
public delegate void CallBackButton();
