using System;
using System.Windows.Input;

namespace Jalmevia.Common
{
    /// <summary>
    /// Comando sempre eseguibile che chiama l'azione con il parametro.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> execute;

        // Sempre eseguibile: non c'è un cambiamento da annunciare.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }
}
