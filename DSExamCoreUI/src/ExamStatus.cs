/*
 * Names the stages an exam session moves through, welcome to downloaded.
 */
namespace DSExamCoreUI
{
    enum ExamStatus
    {
        welcome,
        upload,
        profileImported,
        started,
        restart,
        summary,
        submitted,
        downloaded
    }
}
