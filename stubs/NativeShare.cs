// Stand-in for the NativeShare plug-in: no share sheet here, so it prints what would be shared.
public class NativeShare : UnityEngine.Component
{
    public void Share(string body, string filePath, string url, string subject) => System.Console.WriteLine("[share] " + body);
}
