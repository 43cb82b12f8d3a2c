public class NativeHandler
{
}

public class NativeMultiplayerHandler
{
}
