/// <summary>
/// Holds two internal compile-time version strings, one for Fody and one for Costura.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "2.0.0";
    internal const string Costura = "1.6.2.0";
}
