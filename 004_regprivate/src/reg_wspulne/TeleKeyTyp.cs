/*
 * Declares the three-member TeleKeyTyp enum for the reg_wspulne namespace.
 */
using System.Windows.Forms;
using reg_wspulne;
////////////////////////////////////////////////////////////////// API
namespace reg_wspulne {
/// <summary>
/// Nan comes first, so default(TeleKeyTyp) is Nan (value 0).
/// </summary>
public enum TeleKeyTyp { Nan, C, G };
}
