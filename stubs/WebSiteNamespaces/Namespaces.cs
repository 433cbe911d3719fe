// Stands in for namespaces a page's code imports but never uses (Communication_sms):
// ASP, which ASP.NET's Web Site compiler generates for page classes compiled together with their code
// files, and BusLogic and Entity, the original solution's business-logic and entity libraries, which
// were not shipped. Nothing is called from them, so they are declared empty.
namespace ASP { }
namespace BusLogic { }
namespace Entity { }
// X2JS (parent_login): an XML-to-JSON helper library's namespace, imported and never used.
namespace X2JS { }
// CustomDataClint (Reports_Student_StudentReportWizard): a data client library's namespace, imported and never used.
namespace CustomDataClint { }
