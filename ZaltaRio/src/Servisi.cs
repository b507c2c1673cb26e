using System;

namespace ZaltaRio
{
    /// <summary>The program's services, built by Program at start.</summary>
    public static class Servisi
    {
        public static IServiceProvider ServiceProvider { get; set; }
    }
}
