namespace Assets.Sdk.Source.AdNetworks.Common
{
    /// <summary>
    /// One ad type as AdmobManager drives it: enabled or not, created, loaded, shown, hidden and
    /// reset.
    /// </summary>
    public interface IAd
    {
        bool IsEnabled { get; set; }

        bool PrewarmOnAwake { get; }

        void Create();

        void Load();

        void Show();

        void Hide();

        void Reset();
    }
}
