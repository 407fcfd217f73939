/*
 * Declares a class whose constructors and Initialize method do nothing.
 */
namespace CyveRia.Source.Graph
{
  public class Default
  {
    public Default()
    {
    }


    public Default(Default ObjectToCopy)
    {
    }

    private void Initialize()
    {
    }
  }
}
