namespace SELTEZA.Paineis
{
    // Entry point while the rest of src/ is not yet in the build.
    static class Stage1 { static void Main() { } }
}
