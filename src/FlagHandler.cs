/// <summary>
/// A callback given one bool and returning nothing.
/// </summary>
public delegate void FlagHandler(bool flag);
