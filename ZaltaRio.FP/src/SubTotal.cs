/*
 * Builds a subtotal and per-letter tax amounts from an array: element 0 is the total and elements
 * 1 to 8 go to Porez. The double constructor takes the values as they are. The string constructor
 * divides the total by 100, and Porez's string overload scales the rest by its Decimala. The
 * parameterless constructor leaves Porez null.
 */
namespace ZaltaRio.FP
{
    public class SubTotal
    {
        private double _Total;
        private Porez _Porez;

        public SubTotal() { }

        public SubTotal(double[] iznosi)
        {
            _Porez = new Porez();
            _Total = iznosi[0];
            _Porez.SetPorez(iznosi, 1);
        }

        public SubTotal(string[] sIznosi)
        {
            _Porez = new Porez();

            // Parses with the current culture; on failure _Total is 0. For example, "12345"
            // becomes 123.45 after the division.
            double.TryParse(sIznosi[0], out _Total);
            _Total = _Total / 100;

            _Porez.SetPorez(sIznosi, 1);
        }

        public double Total { get => _Total; set => _Total = value; }
        public Porez Porez { get => _Porez; }
    }
}
