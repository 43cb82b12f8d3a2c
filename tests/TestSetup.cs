// The engine stand-in and the game keep static state (the scene, FutileMain.instance, GameState), so
// tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
