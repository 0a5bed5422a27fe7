/// <summary>The project's event delegate types: no argument, a float, or one argument of any type.</summary>
public delegate void ED_Void();
public delegate void ED_Void_F(float value);
public delegate void ED_1Param<T>(T param);
