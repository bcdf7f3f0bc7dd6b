/*
 * Holds the current ConfiguratorModel in a settable property and adds no other logic.
 */
namespace PeldeZa
{
  public class ConfiguratorService
  {
    public ConfiguratorModel model { get; set; }
  }
}
