namespace CCWin
{
    /// <summary>How CCSkinMain draws its title.</summary>
    public enum TitleType
    {
        /// <summary>No title.</summary>
        None = 0,
        /// <summary>The form's text in the title colour.</summary>
        Title = 1,
    }
}
