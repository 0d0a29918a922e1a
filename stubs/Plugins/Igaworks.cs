// Stand-in for the Igaworks ad/analytics plug-in: InitPlugin records that it ran.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static int initCount;
        public static void InitPlugin() { initCount++; }
    }
}
