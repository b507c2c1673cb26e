// The program keeps its settings in static options (OpcijeDataLib, KasaUow, ZaltaRio.FP.Opcije) that the
// tests of every part set: test collections run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
