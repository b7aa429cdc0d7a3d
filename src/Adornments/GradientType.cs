namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Gradient direction used when filling a background
  /// </summary>
  public enum GradientType
  {
    /// <summary>
    /// Horizontal gradient
    /// </summary>
    Horizontal = 0,

    /// <summary>
    /// Vertical gradient
    /// </summary>
    Vertical = 1,

    /// <summary>
    /// Backward diagonal gradient
    /// </summary>
    BackwardDiagonal = 2,

    /// <summary>
    /// Forward diagonal gradient
    /// </summary>
    ForwardDiagonal = 3,

    /// <summary>
    /// Radial gradient
    /// </summary>
    Radial = 4,

    /// <summary>
    /// Angled gradient
    /// </summary>
    Angled = 5,
  }
}
