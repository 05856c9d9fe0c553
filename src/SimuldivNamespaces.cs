/// <summary>
/// Espacios de nombres que los scripts importan con using y que no declaran clases propias.
/// </summary>
namespace SimuldivCommon
{
}

namespace SimuldivGUI
{
}
