/*
 * Empty class with only a parameterless constructor, holding no state.
 */
namespace Renlerix.Solsavel.BackEnd.Database
{
  public class NamespaceDoc
  {
    public NamespaceDoc()
    {
    }
  }
}
