using System;
using System.IO;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests
{
	readonly ITestOutputHelper o;
	public ScratchTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		var f = Environment.GetEnvironmentVariable("SCRATCH");
		if (f == null) return;
		using var run = new GameRun();
		o.WriteLine(run.TakeOver());
		foreach (var l in File.ReadAllLines(f)) { o.WriteLine("> " + l); o.WriteLine(run.Do(l)); }
	}
}
