/*
 * Backs the task field-mapping grid of a WinForms dialog, where each row pairs an MS Project task
 * field (source, by name and numeric id) with a target field (by key and label). Init filters the
 * target fields and copies the incoming mappings into `_fieldMappings`, which stays the master
 * list, and BindData then shows it in the grid and fills the target combo column. Every later
 * rebind (sorting, reset, CSV load) rebuilds the grid from `_fieldMappings`. Add and delete change
 * both the master list and the grid's current list. Grid edit events keep each row's source id and
 * target label in step with what the user typed or picked. IsFieldMappingValid and GetFieldMapping
 * read the result back.
 */
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.AddIn.Helpers;
using CalreLio.ProjectPublisher.AddIn.Resources;
using CalreLio.ProjectPublisher.BL;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace CalreLio.ProjectPublisher.AddIn.Forms.Controllers
{
    public class FieldMappingController
    {
        private readonly ILogger _logger;
        private readonly ISourceProjectService _sourceProjectService;
        private readonly IProjectProApplicationService _currentProjectProApplicationService;
        private readonly FieldMappingService _fieldMappingService;

        private readonly DataGridView _gvFields;
        private readonly DataGridViewComboBoxColumn _columnTarget;
        private List<TargetField> _targetFields;
        private List<FieldMapping> _fieldMappings;

        /// <summary>
        /// Target keys that never appear in the target combo, whatever their type.
        /// </summary>
        private static readonly IReadOnlyList<string> _skipFieldKeys = new List<string> { "Group", "Type", "Name", "Parent", "ParentName", "CompletedStoryPoints" }.AsReadOnly();
        /// <summary>
        /// Target field types that are filtered out of the combo as a group.
        /// </summary>
        private static readonly IReadOnlyList<TargetFieldType> _skipFieldTypes = new List<TargetFieldType> { TargetFieldType.Flag, TargetFieldType.Calendar, TargetFieldType.Image }.AsReadOnly();

        /// <summary>
        /// When set to Link, mappings and targets whose key is one of
        /// `TaskFields.TargetBaselineFields` are hidden from the grid and left out of validation.
        /// </summary>
        public PublishMode? Mode { get; set; }

        /// <summary>
        /// Pulls its services from the `Ioc` container and wires every grid and link event. Init
        /// must run before BindData or any handler, because they all read `_fieldMappings` and
        /// `_targetFields`.
        /// </summary>
        public FieldMappingController(DataGridView gvFields, DataGridViewComboBoxColumn columnTarget, LinkLabel llReset, LinkLabel llAdd, LinkLabel llDelete, LinkLabel llSaveToCsv, LinkLabel llLoadFromCsv, LinkLabel llTaskFieldMappingDescription)
        {
            _logger = Ioc.Instance.GetService<ILogger>();
            _sourceProjectService = Ioc.Instance.GetService<ISourceProjectService>();
            _currentProjectProApplicationService = Ioc.Instance.GetService<IProjectProApplicationService>();
            _fieldMappingService = Ioc.Instance.GetService<FieldMappingService>();
            
            _gvFields = gvFields;
            _columnTarget = columnTarget;

            _gvFields.AutoGenerateColumns = false;
            _columnTarget.DisplayMember = "Label";
            _columnTarget.ValueMember = "Key";

            _gvFields.CellEndEdit += _gvFields_CellEndEdit;
            _gvFields.ColumnHeaderMouseClick += _gvFields_ColumnHeaderMouseClick;
            _gvFields.EditingControlShowing += _gvFields_EditingControlShowing;
            llReset.LinkClicked += llReset_LinkClicked;
            llAdd.LinkClicked += llAdd_LinkClicked;
            llDelete.LinkClicked += llDelete_LinkClicked;
            llSaveToCsv.LinkClicked += llSaveToCsv_LinkClicked;
            llLoadFromCsv.LinkClicked += llLoadFromCsv_LinkClicked;
            llTaskFieldMappingDescription.LinkClicked += llTaskFieldMappingDescription_LinkClicked;
        }

        public void Init(List<FieldMapping> fieldMappings, List<TargetField> targetFields)
        {
            // Keeps a target only if it passes all four filters: its key is not skipped, its type
            // is not skipped, it has no `MinValue` unless its key is "Progress", and it is not a
            // Choice with `Options`. A blank entry is added so a row can show "no target". Sorting
            // by Label puts that blank entry first.
            _targetFields = targetFields
                .Where(e => !_skipFieldKeys.Contains(e.Key))
                .Where(e => !_skipFieldTypes.Contains(e.Type))
                .Where(e => "Progress".Equals(e.Key) || e.MinValue == null)
                .Where(e => e.Type != TargetFieldType.Choice || e.Options == null)
                .Union(new[] { new TargetField { Key = string.Empty, Label = string.Empty } })
                .OrderBy(e => e.Label)
                .ToList();
            // `ToDictionary` throws if two kept targets share a key, so target keys are expected
            // to be unique.
            var targetFieldByKey = _targetFields.ToDictionary(e => e.Key);
            // Builds new `FieldMapping` objects, so edits in the grid do not touch the caller's
            // list. A mapping whose `TargetKey` is empty or was filtered out, for example one
            // pointing at a Flag field, keeps its source but gets an empty key and label.
            _fieldMappings = fieldMappings.Select(e =>
            {
                var targetField = !string.IsNullOrEmpty(e.TargetKey) && targetFieldByKey.ContainsKey(e.TargetKey) ? targetFieldByKey[e.TargetKey] : null;
                return new FieldMapping
                {
                    SourceId = e.SourceId,
                    SourceName = e.SourceName,
                    TargetKey = targetField != null ? targetField.Key : string.Empty,
                    TargetLabel = targetField != null ? targetField.Label : string.Empty
                };
            }).ToList();
        }

        /// <summary>
        /// Rows are bound first and the combo choices afterwards, and both are filtered by the
        /// current Mode.
        /// </summary>
        public void BindData()
        {
            BindFieldMappings();
            BindTargetFields();
        }

        /// <summary>
        /// Runs four checks in turn and stops at the first one that fails: half-filled rows,
        /// duplicate sources, duplicate targets, and then per-row source resolution and type
        /// compatibility. Each failure shows a warning box and returns false.
        /// </summary>
        public bool IsFieldMappingValid()
        {
            var currentMappings = GetFieldMapping();

            if (Mode == PublishMode.Link)
            {
                // In Link mode, baseline mappings are hidden in the grid but still sit in
                // `_fieldMappings`, so they are dropped here too and never checked.
                currentMappings = currentMappings.Where(mapping => TaskFields.TargetBaselineFields.All(field => field.Key != mapping.TargetKey)).ToList();
            }

            // A row with a source but no target, such as "Text1" -> "", or a target with no
            // source, is rejected. Rows empty on both sides were already removed by
            // GetFieldMapping, so every row past this point has both sides filled.
            if (currentMappings.Any(e => (string.IsNullOrEmpty(e.SourceName) && !string.IsNullOrEmpty(e.TargetKey)) || (!string.IsNullOrEmpty(e.SourceName) && string.IsNullOrEmpty(e.TargetKey))))
            {
                MessageBox.Show(Messages.MessageBoxEmptyTaskMapping, Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            
                return false;
            }

            // `Skip(1)` reports only the extra rows. For example, three rows with source "Text1"
            // give two lines in the message.
            var sourceFieldsErrors = currentMappings
                .GroupBy(x => x.SourceName)
                .Where(e => e.Count() > 1)
                .SelectMany(e => e.Skip(1)).ToList();

            if (sourceFieldsErrors.Count > 0)
            {
                MessageBox.Show(string.Format(Messages.InvalidMappingText, string.Join(Environment.NewLine, sourceFieldsErrors.Select(e => string.Format(Messages.MessageBoxDuplicateSourceField, e.SourceName, e.TargetKey)))), 
                    Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            
                return false;
            }

            // Same rule for targets: one target key may receive only one source.
            var targetFieldsErrors = currentMappings
                .GroupBy(x => x.TargetKey)
                .Where(e => e.Count() > 1)
                .SelectMany(e => e.Skip(1)).ToList();

            if (targetFieldsErrors.Count > 0)
            {
                MessageBox.Show(string.Format(Messages.InvalidMappingText, string.Join(Environment.NewLine, targetFieldsErrors.Select(e => string.Format(Messages.MessageBoxDuplicateTargetField, e.SourceName, e.TargetKey)))), 
                    Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            // Additionals validations (SourceName validity and allowed Type matching)
            var isMappingValid = true;
            var errorMessages = new List<string>();
            var app = _currentProjectProApplicationService.GetCurrentProjectProApplication();

            // if the same source is being used for multiple targets, there will have been an error above

            foreach (var mapping in currentMappings)
            {
                if (string.IsNullOrEmpty(mapping.SourceName) && string.IsNullOrEmpty(mapping.TargetKey))
                {
                    continue;
                }

                // Validate that mapping contains valid source field
                mapping.SourceId = GetFieldId(app, mapping);
                // An id of zero or less counts as "not found".
                if (mapping.SourceId <= 0)
                {
                    isMappingValid = false;
                    errorMessages.Add(string.Format(Messages.InvalidMappingSourceFieldNotFound, mapping.SourceName, mapping.TargetLabel));
                    continue;
                }

                // Validate mapping Type support
                if (!AreMappingTypesValid(mapping))
                {
                    isMappingValid = false;
                    errorMessages.Add(string.Format(Messages.InvalidMappingTypeMismatch, mapping.SourceName, mapping.TargetLabel));
                    continue;
                }
            }

            if (!isMappingValid)
            {
                // Every row is checked before this point, so the message lists all failing rows
                // together rather than only the first.
                MessageBox.Show(string.Format(Messages.InvalidMappingText, string.Join(Environment.NewLine, errorMessages)), Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return isMappingValid;
        }
        /// <summary>
        /// The source type comes from the known task field table, or is Unknown for fields outside
        /// it, such as ones resolved through MS Project. The pair is valid only if
        /// `TaskFields.AvailableTypeMatches` contains exactly that (source type, target type)
        /// tuple.
        /// </summary>
        private bool AreMappingTypesValid(FieldMapping mapping)
        {
            var sourceType = SourceFieldType.Unknown;
            if (TaskFields.AllById.TryGetValue(mapping.SourceId, out SourceField sourceField))
            {
                sourceType = sourceField.Type;
            }

            var targetType = _targetFields.First(e => e.Key.Equals(mapping.TargetKey)).Type;

            return TaskFields.AvailableTypeMatches.Any(e => e.Item1 == sourceType && e.Item2 == targetType);
        }

        /// <summary>
        /// Returns every row that has at least one side filled, including rows hidden by Link mode.
        /// The returned objects are the live mapping instances, not copies.
        /// </summary>
        public List<FieldMapping> GetFieldMapping()
        {
            return _fieldMappings.Where(e => !string.IsNullOrEmpty(e.SourceName) || !string.IsNullOrEmpty(e.TargetKey)).ToList();
        }

        /// <summary>
        /// After the user confirms, replaces all mappings with the defaults from the source project
        /// service. Both sort glyphs are cleared so BindFieldMappings shows the defaults in their
        /// own order.
        /// </summary>
        private void llReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (MessageBox.Show(Messages.MessageBoxResetFieldMapping, 
                    Messages.MessageBoxCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                _fieldMappings = _sourceProjectService.GetDefaultFieldMappings();
                _gvFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
                _gvFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                BindFieldMappings();
            }

        }

        /// <summary>
        /// The new empty row goes into the master list and also into the list the grid currently
        /// shows. The grid list is a separate copy made by BindFieldMappings, or null when nothing
        /// was bound.
        /// </summary>
        private void llAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var newFieldMapping = new FieldMapping { SourceId = TaskFields.InvalidSourceFieldId, SourceName = string.Empty, TargetKey = string.Empty};

            _fieldMappings.Add(newFieldMapping);

            var currentMappings = (List<FieldMapping>)_gvFields.DataSource;
            // BindFieldMappings leaves DataSource null when there were no rows, so a new list is
            // started here.
            currentMappings = currentMappings ?? new List<FieldMapping>();
            currentMappings.Add(newFieldMapping);

            RefreshCurrentFieldMappings(currentMappings);
            
            // Moves the current cell to the first cell of the last grid row so the user can start
            // typing there.
            if (_gvFields.Rows.Count > 1)
            {
                _gvFields.CurrentCell = _gvFields.Rows[_gvFields.Rows.Count - 1].Cells[0];
                _gvFields.CurrentCell.Selected = true;
            }
        }

        /// <summary>
        /// Deletes the row holding the first selected cell, after a Yes/No confirmation. The row is
        /// removed from both the master list and the grid list, then the grid is rebound.
        /// </summary>
        private void llDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_gvFields.SelectedCells.Count == 0)
            {
                MessageBox.Show("No rows are selected", Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            var fieldMapping = (FieldMapping)_gvFields.Rows[_gvFields.SelectedCells[0].RowIndex].DataBoundItem;
            if (MessageBox.Show($"Mapping \"{fieldMapping.SourceName}\" -> \"{fieldMapping.TargetLabel}\" will be deleted. Do you want to proceed?", Messages.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _fieldMappings.Remove(fieldMapping);
                var currentMappings = (List<FieldMapping>)_gvFields.DataSource;
                currentMappings.Remove(fieldMapping);

                RefreshCurrentFieldMappings(currentMappings);
            }
        }

        /// <summary>
        /// Adds suggest-append autocomplete to the source column's text box. The list is filled
        /// only when the box has no custom source yet, so an editing control that is used again
        /// keeps its list. Only names from `TaskFields.All` are offered, though other names can
        /// still resolve later through MS Project.
        /// </summary>
        private void _gvFields_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (_gvFields.CurrentCell.ColumnIndex == 0)
            {
                if (e.Control is TextBox autoText && (autoText.AutoCompleteCustomSource == null || autoText.AutoCompleteCustomSource.Count == 0))
                {
                    autoText.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    autoText.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    autoText.AutoCompleteCustomSource = new AutoCompleteStringCollection();

                    foreach (var field in TaskFields.All)
                    {
                        autoText.AutoCompleteCustomSource.Add(field.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a cell edit is committed. For the source column it resolves the typed name to
        /// a field id straight away. For the target column it copies the label of the chosen key,
        /// and the label is what sorting and messages use.
        /// </summary>
        private void _gvFields_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var fieldMapping = (FieldMapping)_gvFields.Rows[e.RowIndex].DataBoundItem;

            // Source Field column
            if (e.ColumnIndex == 0)
            {
                if (!string.IsNullOrEmpty(fieldMapping.SourceName))
                {
                    var app = _currentProjectProApplicationService.GetCurrentProjectProApplication();
                    fieldMapping.SourceId = GetFieldIdByName(app, fieldMapping.SourceName);
                }
                else
                {
                    fieldMapping.SourceId = TaskFields.InvalidSourceFieldId;
                }
            }
            // Target Field column
            else
            {
                if (!string.IsNullOrEmpty(fieldMapping.TargetKey))
                {
                    // If the key is not among the filtered targets, the label becomes null.
                    var targetField = _targetFields.FirstOrDefault(x => x.Key == fieldMapping.TargetKey);
                    fieldMapping.TargetLabel = targetField?.Label;
                }
                else
                {
                    fieldMapping.TargetLabel = null;
                }
            }
        }

        /// <summary>
        /// Keeps the stored id when it is already in the known task field table, and otherwise
        /// resolves it again from the name.
        /// </summary>
        private int GetFieldId(MSProject.Application app, FieldMapping mapping)
        {
            if (TaskFields.AllById.ContainsKey(mapping.SourceId)) return mapping.SourceId;

            return GetFieldIdByName(app, mapping.SourceName);
        }

        /// <summary>
        /// Looks up names first in the built-in task field list and then through MS Project's
        /// `FieldNameToFieldConstant` for task fields. That call throws on an unknown name, and the
        /// throw becomes `InvalidSourceFieldId`.
        /// </summary>
        private int GetFieldIdByName(MSProject.Application app, string fieldName)
        {
            var field = TaskFields.All.FirstOrDefault(e => e.Name == fieldName);
            if (field != null) return field.Id;

            try
            {
                return (int)app.FieldNameToFieldConstant(fieldName, MSProject.PjFieldType.pjTask);
            }
            catch // ignore if field is not found
            {
                return TaskFields.InvalidSourceFieldId;
            }
        }

        /// <summary>
        /// Loads mappings from a CSV through FieldMappingService. A read failure is logged, shown
        /// to the user, and leaves the current mappings unchanged.
        /// </summary>
        private void llLoadFromCsv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using var fdlg = new OpenFileDialog { Filter = "CSV Files (*.csv)|*.csv" };
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                List<FieldMapping> data;
                try
                {
                    data = _fieldMappingService.LoadFromFile(fdlg.FileName);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Unable to load field mappings from file {file}", fdlg.FileName);

                    MessageBox.Show(string.Format(Messages.MessageBoxLoadMappingsError, fdlg.FileName), Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                var result = new List<FieldMapping>();
                var app = _currentProjectProApplicationService.GetCurrentProjectProApplication();
                var hasError = false;

                // Resolves each loaded row. A row whose source name or target label cannot be
                // resolved is dropped and sets `hasError`. Rows with an empty source or an empty
                // target are kept.
                foreach (var loaded in data)
                {
                    if (string.IsNullOrEmpty(loaded.SourceName))
                    {
                        loaded.SourceId = TaskFields.InvalidSourceFieldId;
                    }
                    else
                    {
                        loaded.SourceId = GetFieldIdByName(app, loaded.SourceName);
                        if (loaded.SourceId == TaskFields.InvalidSourceFieldId)
                        {
                            hasError = true;
                            continue;
                        }
                    }

                    if (string.IsNullOrEmpty(loaded.TargetLabel))
                    {
                        loaded.TargetKey = string.Empty;
                    }
                    else
                    {
                        // The file is matched by target label, not key, and the comparison is
                        // exact and case-sensitive.
                        var targetField = _targetFields.FirstOrDefault(e => string.Equals(e.Label, loaded.TargetLabel));
                        if (targetField == null)
                        {
                            hasError = true;
                            continue;
                        }

                        loaded.TargetKey = targetField.Key;
                    }

                    result.Add(loaded);
                }

                if (hasError)
                {
                    MessageBox.Show(Messages.MessageBoxLoadFieldMappingSkipped, Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Replaces the master list only after the whole file is processed, then shows it
                // using the current sort.
                _fieldMappings = result;
                BindFieldMappings();
            }
        }

        private void llSaveToCsv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // `OverwritePrompt` is false, so picking an existing file asks for no confirmation
            // before it is overwritten.
            using var fdlg = new SaveFileDialog { OverwritePrompt = false, Filter = "CSV Files (*.csv)|*.csv" };
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                // Saves the same rows GetFieldMapping returns, including ones hidden in Link mode.
                var fieldMapping = GetFieldMapping();
                try
                {
                    _fieldMappingService.SaveToFile(fieldMapping, fdlg.FileName);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Unable to save field mapping to file {file}", fdlg.FileName);
                    MessageBox.Show("Unable to save field mapping to file " + fdlg.FileName, Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Toggles the sort order of the clicked column. The first click sorts ascending, a second
        /// click on the same column sorts descending, and the next ascending again. Only one column
        /// holds a glyph at a time.
        /// </summary>
        private void _gvFields_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var column = _gvFields.Columns[e.ColumnIndex];
            var ascending = column.HeaderCell.SortGlyphDirection != SortOrder.Ascending;

            _gvFields.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
            _gvFields.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;

            column.HeaderCell.SortGlyphDirection = ascending ? SortOrder.Ascending : SortOrder.Descending;

            BindFieldMappings();
            // The glyph is set again after rebinding so the header keeps showing the chosen
            // direction.
            column.HeaderCell.SortGlyphDirection = ascending ? SortOrder.Ascending : SortOrder.Descending;
        }

        private void llTaskFieldMappingDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UIHelper.OpenUrl(Consts.FieldMappingHelpUrl);
        }

        /// <summary>
        /// Rebuilds the grid from `_fieldMappings`. Link-mode rows are filtered out, then the rows
        /// are sorted by whichever header has a glyph, with the source column checked first. With
        /// no glyph the master list order is kept.
        /// </summary>
        private void BindFieldMappings()
        {
            IEnumerable<FieldMapping> source = _fieldMappings;
            
            if (Mode == PublishMode.Link)
            {
                source = source.Where(mapping => TaskFields.TargetBaselineFields.All(field => field.Key != mapping.TargetKey));
            }

            if (_gvFields.Columns[0].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                source = source.OrderBy(e => e.SourceName);
            }
            else if (_gvFields.Columns[0].HeaderCell.SortGlyphDirection == SortOrder.Descending)
            {
                source = source.OrderByDescending(e => e.SourceName);
            }
            else if (_gvFields.Columns[1].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                source = source.OrderBy(e => e.TargetLabel);
            }
            else if (_gvFields.Columns[1].HeaderCell.SortGlyphDirection == SortOrder.Descending)
            {
                source = source.OrderByDescending(e => e.TargetLabel);
            }

            // DataSource is cleared and assigned a new list copy only when there are rows.
            // Otherwise it stays null, which the add handler allows for.
            _gvFields.DataSource = null;
            if (source.Any())
            {
                _gvFields.DataSource = source.ToList();
            }
        }

        /// <summary>
        /// Rebinds the combo column's choices and resets `DisplayMember` and `ValueMember` around
        /// the new DataSource. Link mode hides baseline targets.
        /// </summary>
        private void BindTargetFields()
        {
            IEnumerable<TargetField> source = _targetFields;
            if (Mode == PublishMode.Link)
            {
                source = source.Where(targetField => TaskFields.TargetBaselineFields.All(field => field.Key != targetField.Key));
            }
            
            _columnTarget.DataSource = null;
            _columnTarget.DisplayMember = "Label";
            _columnTarget.ValueMember = "Key";
            _columnTarget.DataSource = source.ToList();
        }

        /// <summary>
        /// Rebinds the grid to a copy of the given rows without sorting them again. The glyph
        /// direction of every column is saved before and restored after, so the headers still show
        /// the previous sort.
        /// </summary>
        private void RefreshCurrentFieldMappings(List<FieldMapping> currentMappings)
        {
            var sortOrders = _gvFields.Columns.Cast<DataGridViewColumn>().Select(e => new { Column = e, e.HeaderCell.SortGlyphDirection }).ToList();

            _gvFields.DataSource = null;
            if (currentMappings.Count > 0)
            {
                _gvFields.DataSource = currentMappings.ToList();
            }

            sortOrders.ForEach(e => e.Column.HeaderCell.SortGlyphDirection = e.SortGlyphDirection);
        }
    }
}
