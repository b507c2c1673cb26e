namespace C1.Silverlight.Data
{
    /// <summary>
    /// Token ids for the expression parser; the groups match the TKTYPE categories.
    /// </summary>
    internal enum TKID
    {
        NOT,
        AND,
        OR,

        GT,
        LT,
        GE,
        LE,
        EQ,
        NE,

        ADD,
        SUB,
        CONCAT,

        MUL,
        DIV,
        MOD,

        MEMBER,
        OPEN,
        CLOSE,
        END,
        COMMA,

        // literal values
        NUMBER,     // number literal
        STRING,     // string literal
        DATE,       // date literal
        BOOL,       // boolean literals true and false
        NULL,       // the null literal

        IN,
        LIKE,

        CONVERT,
        LEN,
        ISNULL,
        IIF,
        TRIM,
        SUBSTRING,

        /// <summary>
        /// USER must stay last, because it marks the end of the built-in tokens.
        /// </summary>
        USER,   // identifies user-defined functions (ends sequence of built-in expr)

    }

    /// <summary>
    /// Token categories, listed roughly by binding strength from logical to user-defined.
    /// </summary>
    internal enum TKTYPE
    {
        LOGICAL,
        COMPARE,
        ADDSUB,
        MULDIV,
        GROUP,
        LIT,
        BUILTIN,
        USER
    }
}
