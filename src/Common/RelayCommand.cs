using System;
using System.Windows.Input;

namespace Jalmevia.Common
{
    /// <summary>
    /// Comando che chiama l'azione con il parametro, se la condizione (quando c'è) lo consente.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        // La condizione guarda solo il parametro: non c'è un cambiamento da annunciare.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);
    }
}
