/*
 * A Porez subclass that adds nothing, so it has the same eight amounts and the same filling
 * methods.
 */
namespace ZaltaRio.FP
{
    public class TrenPorez : Porez
    { }
}
