// Stand-in for a touch library's types that Finger names: the types alone, no gesture recognition.
public class BaseFinger
{
}

public class EasyTouch
{
    public enum GestureType { None }
    public enum SwipeDirection { None }
}
