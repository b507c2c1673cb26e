namespace ZaltaRio.Prenos.Tables
{
    /// <summary>State shared by the row classes: a row is dirty once a setter changed a value.</summary>
    public abstract class StandardProperties
    {
        public bool IsDirty { get; set; }
    }
}

// Named by using directives of the Interfaces files; no type of theirs is used.
namespace ZaltaRio.Util { }
namespace ZaltaRio.Prenos.Enumerators { }
