/*
 * Creates one ConfiguratorService and one LoggingService when constructed. AppServices.Log reads
 * this Log after Init.
 */
namespace PeldeZa
{
  public class MainViewModel
  {
    public ConfiguratorService Configurator { get; }
    public Log.LoggingService Log { get; }

    public MainViewModel()
    {
      Configurator = new ConfiguratorService();
      Log = new Log.LoggingService();
    }
  }
}
