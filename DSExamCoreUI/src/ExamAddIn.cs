using DraftSight.Interop.dsAutomation;

namespace DSExamCoreUI
{
    /// <summary>
    /// The add-in the CAD application loads: puts the exam panel in a docking pane on its welcome
    /// screen, and on disconnect saves the timer state and closes the exam drawings.
    /// </summary>
    public class ExamAddIn : IAddIn
    {
        private ExamUC panel;

        public bool Connect(Application application, int addInId)
        {
            panel = ExamUC.GetObject(application);
            DockingPane pane = application.CreateDockingPane("DraftSight Exam", panel);
            // ControlOnWelcome raises this event without a null check, so it is joined first.
            panel.EnableCloseBtnEvnt += enabled => pane.CloseButtonEnabled = enabled;
            panel.ControlOnWelcome();
            return true;
        }

        public bool Disconnect()
        {
            panel.DetachExamSpecificEvents();
            panel.CloseAllExamDocs();
            return true;
        }
    }
}
