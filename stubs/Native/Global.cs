// Stands in for the resource manager module's global native structs (string holder, GCHandle roots).
public unsafe struct StringToCIF { }
public unsafe struct ModelHandle { }
public unsafe struct HandlerMapHandle { }
