/*
 * Declares an empty, unsealed base class that holds no state or behavior.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuErrorCodeTranslator
    {
    }
}
