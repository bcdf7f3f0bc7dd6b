/*
 * Holds the GPRS answers as an observable collection, which the constructor creates empty so a
 * bound view has a list to observe from the start.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsAnswers : NotifyPropertyChanged
    {
        #region Свойства и поля
        public ObservableCollection<Encm3V5GprsAnswer> Answers { get; set; }
        #endregion

        #region Конструктор класса
        public Encm3V5GprsAnswers()
        {
            //Инициализация свойств ответов
            Answers = new ObservableCollection<Encm3V5GprsAnswer>();
        }
        #endregion
    }
}
