// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Takes no arguments and returns nothing, so any parameterless void method fits.
    /// </summary>
    public delegate void ActionDoSomething();

} // namespace ZaltaRix
