// Stand-in for the vendor's C1.Win.C1Input.ErrorInfo: how an input reports a value it refused.
namespace C1.Win.C1Input
{
    public class ErrorInfo
    {
        public bool ShowErrorMessage { get; set; } = true;
    }
}
