public class PainPoint
{
    // The current disease stage; Ambulance sets it, nothing reads it.
    public static string disease;
}
