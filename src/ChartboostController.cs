/// <summary>
/// Singleton component with no members beyond its SingletonBehaviour base.
/// </summary>
public class ChartboostController : SingletonBehaviour<ChartboostController> {
}
