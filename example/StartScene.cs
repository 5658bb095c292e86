namespace ParkingExample
{
    /// <summary>The splash: first-run setup, then the Garage.</summary>
    public static class StartScene
    {
        public static void Build()
        {
            Scene.Begin();
            Scene.Add<FirstStart>(Scene.Obj("FirstStart"));
            Scene.Add<LoadStart>(Scene.Obj("LoadStart"));
        }
    }
}
