// Stand-in for the maker's framework: the unit type of the presentation contract.
namespace Solribex
{
    /// <summary>
    /// Unit type: the input or result of a step that takes or gives nothing.
    /// </summary>
    public readonly struct Void
    {
        public static readonly Void Value = default;
    }
}
