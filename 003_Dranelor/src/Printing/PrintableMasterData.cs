using Model.Obiekty;

namespace Dranelor.Printing
{
   /// <summary>
   /// Base type for master data blocks. It adds nothing to PrintableObject.
   /// </summary>
   abstract class PrintableMasterData:PrintableObject
    {
    }
}
