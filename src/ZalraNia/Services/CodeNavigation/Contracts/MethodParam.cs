namespace ZalraNia.Services.CodeNavigation.Contracts
{
    /// <summary>
    /// A parameter of a procedure or function as read from its source: name, mode (IN, OUT, IN OUT) and type
    /// </summary>
    public class MethodParam
    {
    }
}
