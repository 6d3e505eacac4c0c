/*
 * Keeps the undo and redo history for undoable commands as two stacks, one of done commands and
 * one of undone ones. AddCommand starts a new branch of history, Undo and Redo move the top
 * command between the stacks after calling it, and Execute replays the done history.
 */
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class CommandStack
    {
        /// <summary>
        /// Done commands with the most recent on top; Undo takes from here and Redo pushes back
        /// here.
        /// </summary>
        private Stack<Command> m_execute;
        private Stack<Command> m_unexecute;

        public CommandStack()
        {
            m_execute = new Stack<Command>();
            m_unexecute = new Stack<Command>();
        }

        /// <summary>
        /// Replays every done command in background mode, in the order in which they were done.
        /// With allowBreak set it stops at the first failure; either way any failure makes the
        /// result false.
        /// </summary>
        public bool Execute(bool allowBreak) {
            bool success = true;

            // Stack enumeration runs from top to bottom, so Reverse yields oldest first: after
            // pushing A, B, C the loop runs A, then B, then C.
            foreach (Command command in m_execute.Reverse()) {
                bool result = command.Execute(false, new object[0]);

                if (!result) {
                    success = false;
                }

                if (allowBreak && !result) {
                    break;
                }
            }

            return success;
        }

        public void Clear()
        {
            this.m_execute.Clear();
            this.m_unexecute.Clear();
        }

        /// <summary>
        /// A command whose Undoable is false is rejected with false and leaves both stacks
        /// untouched.
        /// </summary>
        public bool AddCommand(Command command)
        {
            if (command.Undoable)
            {
                // Recording a new command discards every undone command, so Redo cannot reapply
                // steps that no longer follow on from the current state.
                this.m_unexecute.Clear();

                this.m_execute.Push(command);
                return true;
            }
            return false;
        }

        public bool Undoable
        {
            get { return m_execute.Count > 0; }
        }

        public bool Redoable
        {
            get { return m_unexecute.Count > 0;}
        }

        public bool Undo()
        {
            if (this.Undoable)
            {
                Command command = m_execute.Peek();
                bool ret = command.Undo();
                // The command moves to the redo stack even when its Undo returned false; the
                // result is only passed back to the caller.
                m_execute.Pop();
                m_unexecute.Push(command);

                return ret;
            }
            return false;
        }

        public bool Redo()
        {
            if (this.Redoable)
            {
                Command command = m_unexecute.Peek();
                bool ret = command.Redo();
                // As in Undo, the move back happens whatever Redo returned.
                m_unexecute.Pop();
                m_execute.Push(command);

                return ret;
            }
            return false;
        }
    }
}
