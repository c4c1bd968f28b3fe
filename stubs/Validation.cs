// Stand-in for the maker's framework (Solribex.Validation): argument and state checks.
namespace Solribex.Validation;

public static class Requires
{
    public static void NotNull(object? value, string? parameterName = null)
    {
        if (value is null) { throw new ArgumentNullException(parameterName); }
    }

    public static void Argument(bool condition, string message)
    {
        if (!condition) { throw new ArgumentException(message); }
    }
}

public static class Verify
{
    public static void Operation(bool condition, string message)
    {
        if (!condition) { throw new InvalidOperationException(message); }
    }
}
