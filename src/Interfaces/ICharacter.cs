namespace Interfaces
{
    /// <summary>
    /// Marks a class that holds a character's data; nothing is called through it.
    /// </summary>
    public interface ICharacter
    {
    }
}
