namespace ValleVex.Wpf.ViewModels
{
    /// <summary>
    /// When ViewModelBase.Set assigns a value: only when it differs from the current one, or always.
    /// </summary>
    public enum SetCondition
    {
        NotEqual,
        Always
    }
}
