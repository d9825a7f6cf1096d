/*
 * Builds the ordered list of sections shown in an online order's info block, from one details
 * entity. It works out the displayed status and the responsible people, then adds rows in a fixed
 * order. The rows are: assignee, CVZ assignee, department, barcodes, note, basis, editable comment
 * and product count. Optional rows are added only when their data is present. The barcode group
 * and the count row are always added. The delegates passed in are handed down to the barcode and
 * comment rows.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Enums.OnlineDocuments;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class OnlineOrderDocumentInfoItemViewModel : MvxLocalizableItemViewModel
    {
        public OnlineOrderDocumentInfoItemViewModel(OnlineOrderDetailsEntity documentItemEntity, Func<string, Task> showBarcode, Func<string, Task> copyBarcodeTitle,
            Func<string, bool, Task<string>> editCommentFunc, ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            CreatedAt = documentItemEntity.DateOfCreation.GetFormattedCreationDate();
            // A nonzero CVZ status takes priority and is converted with ToStatus(). Otherwise the
            // plain document status is used.
            DocumentStatus = documentItemEntity.StatusCvz != 0 ? documentItemEntity.StatusCvz.ToStatus() : documentItemEntity.Status;

            // Completed documents, including CompletedNotPassed, show the person who closed them.
            // All other statuses show the person who accepted the document.
            var assigneeCvzEmployee = documentItemEntity.Status == OnlineOrderDocumentStatus.Completed || documentItemEntity.Status == OnlineOrderDocumentStatus.CompletedNotPassed
                ? documentItemEntity.ClosedPerson
                : documentItemEntity.AcceptedPerson;

            Sections = new List<MvxItemViewModel>();

            if (assigneeCvzEmployee != null)
            {
                // CompletedNotPassed is titled with the plain "completed" string. Other statuses
                // use their description. This title comes from Status even when DocumentStatus
                // came from the CVZ status.
                var status = documentItemEntity.Status == OnlineOrderDocumentStatus.CompletedNotPassed
                    ? Strings.OnlineOrdersCompleted
                    : documentItemEntity.Status.GetDescription();

                Sections.Add(new AssigneeItemViewModel(status, assigneeCvzEmployee.ToString(), DocumentStatus, localizationFacade));
            }

            // A second assignee row appears only with both a nonzero CVZ status and a CVZ
            // employee.
            if (documentItemEntity.StatusCvz != 0 && documentItemEntity.AssigneeCvzEmployee != null)
            {
                Sections.Add(new AssigneeItemViewModel(documentItemEntity.StatusCvz.GetDescription(), documentItemEntity.AssigneeCvzEmployee.ToString(), DocumentStatus, localizationFacade));
            }

            if (documentItemEntity.Department != null)
            {
                // Only the first sub-department, if any, is shown.
                Sections.Add(new OnlineDocumentDepartmentItemViewModel(documentItemEntity.Department, documentItemEntity.SubDepartments.FirstOrDefault(), localizationFacade));
            }

            var barcodes = new SafeObservableCollection<OnlineDocumentBarcodeItemViewModel>();

            // The main barcode row is added only when the document has a barcode.
            if (documentItemEntity.Barcode.NotNullNorEmpty())
                barcodes.Add(new OnlineDocumentBarcodeItemViewModel(documentItemEntity.Barcode, documentItemEntity.Name, showBarcode,
                    copyBarcodeTitle, localizationFacade));

            // This row depends on the movement name, not its barcode. An empty movement barcode
            // still gives a row, with IsBarcodeAvailable false.
            if (documentItemEntity.MovementName.NotNullNorEmpty())
                barcodes.Add(new OnlineDocumentBarcodeItemViewModel(documentItemEntity.MovementBarcode, documentItemEntity.MovementName, showBarcode,
                    copyBarcodeTitle, localizationFacade));

            // Provision rows never have a barcode, so they can only show and copy the title.
            if (documentItemEntity.ProvisionName.NotNullNorEmpty())
                barcodes.Add(new OnlineDocumentBarcodeItemViewModel(null, documentItemEntity.ProvisionName, showBarcode,
                    copyBarcodeTitle, localizationFacade));

            // Added even when no barcode rows were created.
            Sections.Add(new OnlineDocumentBarcodesItemViewModel(documentItemEntity.Name, barcodes, localizationFacade));

            if (documentItemEntity.Description.NotNullNorEmpty())
            {
                Sections.Add(new NoteItemViewModel(documentItemEntity.Description, true, localizationFacade));
            }

            if (documentItemEntity.Basis.NotNullNorEmpty())
            {
                // The basis row starts expanded and includes the delivery date when one exists.
                Sections.Add(new BasisItemViewModel(documentItemEntity.Basis, documentItemEntity.DeliveryDate, localizationFacade, true));
            }

            // Comments can be edited only while the document is in progress.
            var isEditingEnabled = documentItemEntity.Status == OnlineOrderDocumentStatus.InProgress;

            // An in-progress document gets the comment row even without a comment, so one can be
            // added.
            if (documentItemEntity.Comment.NotNullNorEmpty() || isEditingEnabled)
            {
                Sections.Add(new EditableCommentItemViewModel(documentItemEntity.Id, isEditingEnabled,
                    documentItemEntity.Comment, editCommentFunc, localizationFacade));
            }

            Sections.Add(new DocumentItemsCountItemViewModel(Strings.OnlineOrderDetailsProductsCount,
                documentItemEntity.Items.Count, localizationFacade));
        }


        public string CreatedAt { get; }

        public OnlineOrderDocumentStatus DocumentStatus { get; }

        public List<MvxItemViewModel> Sections { get; }
    }
}
