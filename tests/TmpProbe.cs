using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TmpProbe
{
	ITestOutputHelper o; public TmpProbe(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Launcher.Boot();
		Launcher.Do("press Play");
		Launcher.Do("press Start");
		if (FutileMain.instance.currentPage is InGameHelpPage) Launcher.Do("press BackgroundPanel");
		Launcher.Do("key W");
		for (int i = 0; i < 200; i++)
		{
			GameObject f = GameObject.Find("FPSCounter");
			if (f != null) o.WriteLine(i + " t=" + Time.time + " fps=" + f.GetComponent<FPSCounter>().FramesPerSecond + " paused=" + GameState.instance.IsPaused + " page=" + FutileMain.instance.currentPage.GetType().Name + " alpha=" + GameObject.Find("AlleyFloor").GetComponent<Renderer>().material.GetFloat("_ReflectionAlpha"));
			
			Engine.Frame();
		}
	}
}
