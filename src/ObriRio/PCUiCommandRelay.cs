/*
 * Wraps a required action and an optional predicate as a WPF ICommand, so a bound control runs the
 * action and asks the predicate whether it is enabled.
 */
using System;
using System.Windows.Input;

namespace ObriRio
{
    public class PCUiCommandRelay : ICommand
    {
        private readonly Action<object> m_Execute;
        private readonly Predicate<object> m_CanExecute;

        /// <summary>
        /// Passes a null predicate, so CanExecute always returns true.
        /// </summary>
        public PCUiCommandRelay(Action<object> Execute) : this (Execute, null)
        {

        }

        public PCUiCommandRelay(Action<object> Execute, Predicate<object> CanExecute)
        {
            if (Execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            m_Execute = Execute;
            m_CanExecute = CanExecute;
        }

        public bool CanExecute(object Parameters)
        {
            // A null predicate leaves the command always executable.
            return m_CanExecute == null || m_CanExecute(Parameters);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers join CommandManager.RequerySuggested, so WPF decides when CanExecute is
            // re-queried.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameters)
        {
            m_Execute(parameters);
        }
    }
}
