/*
 * Reference lookups: class codes and class details, the securities of a class, one security's
 * info, and a symbol search that returns JSON text.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface ISecuritiesHelper
    {
        string[] getClassesList();
        ClassInfo[] getClasses();
        ClassInfo getClassInfo(string class_code);
        string[] getClassSecurities(string class_code);
        SecurityInfo getSecurityInfo(string class_code, string sec_code);
        SecurityInfo[] getSecurities(string class_code);
        string SearchSymbolsTVJson(string query, SymbolClassTV[] classes, int limit);
    }
}
