/*
 * Binds a grid of source-to-target resource mappings to a combo column of target resources and
 * handles the link actions around it. Init copies the mappings, resolves each target against the
 * target list plus two placeholder entries, and sets both data sources. Every later action reads
 * and edits that same bound list through GetMapping, so Init must run before any handler fires.
 * Clear, create-resource and auto-map rewrite target fields in place, while the CSV links pass
 * mappings through ResourceMappingService, logging and showing failures. After each change the
 * same list is reassigned and the grid invalidated so the edits repaint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.AddIn.Resources;
using CalreLio.ProjectPublisher.BL;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;

namespace CalreLio.ProjectPublisher.AddIn.Forms.Controllers
{
    public class ResourceMappingController
    {
        private readonly ResourceMappingService _resourceMappingService;
        private readonly ILogger _logger;
        private readonly DataGridView _gvResources;
        private readonly DataGridViewComboBoxColumn _columnTarget;
        private readonly LinkLabel _llCreateResource;
        private readonly LinkLabel _llClear;
        private readonly LinkLabel _llAutoMap;
        private readonly LinkLabel _llSaveToCsv;
        private readonly LinkLabel _llLoadFromCsv;
        /// <summary>
        /// Target list as passed to Init, without the blank and create placeholders; name lookups,
        /// auto-map and CSV loading search only these.
        /// </summary>
        private List<TargetResource> _targetResources;

        public ResourceMappingController(DataGridView gvResources, DataGridViewComboBoxColumn columnTarget,
            LinkLabel llCreateResource, LinkLabel llClear, LinkLabel llAutoMap, LinkLabel llSaveToCsv,
            LinkLabel llLoadFromCsv)
        {
            _resourceMappingService = Ioc.Instance.GetService<ResourceMappingService>();
            _logger = Ioc.Instance.GetService<ILogger>();
            _gvResources = gvResources;
            _columnTarget = columnTarget;
            _llCreateResource = llCreateResource;
            _llClear = llClear;
            _llAutoMap = llAutoMap;
            _llSaveToCsv = llSaveToCsv;
            _llLoadFromCsv = llLoadFromCsv;
            // Columns come from the designer, so automatic generation is off; the combo displays
            // Name and stores Id as the cell value.
            gvResources.AutoGenerateColumns = false;
            columnTarget.DisplayMember = "Name";
            columnTarget.ValueMember = "Id";
            // Handlers are attached once here, but each of them works on the list that Init binds.
            _gvResources.CellEndEdit += gvResources_CellEndEdit;
            _llClear.LinkClicked += llClear_LinkClicked;
            _llCreateResource.LinkClicked += llCreateResource_LinkClicked;
            _llAutoMap.LinkClicked += llAutoMap_LinkClicked;
            _llSaveToCsv.LinkClicked += llSaveToCsv_LinkClicked;
            _llLoadFromCsv.LinkClicked += llLoadFromCsv_LinkClicked;
        }

        public void Init(List<ResourceMapping> resourceMappings, List<TargetResource> targetResources)
        {
            _targetResources = targetResources;
            // ToList copies the list so the two placeholder entries go only into the combo's
            // source, not into _targetResources.
            List<TargetResource> targetResourceList = targetResources.ToList();
            // Index 0 is a blank choice with Guid.Empty and index 1 the create choice with
            // BL.Consts.ResourceToCreateId, so both appear first in the combo.
            targetResourceList.Insert(0, new TargetResource {Id=Guid.Empty, Name = string.Empty, Email = string.Empty});
            targetResourceList.Insert(1,
                new TargetResource
                {
                    Id = BL.Consts.ResourceToCreateId, Name = "<<< Create resource >>>",
                    Email = string.Empty
                });

            // ToDictionary throws on a repeated key, so target Ids must be unique and must differ
            // from both placeholder Ids.
            var resourcesById = targetResourceList.ToDictionary(e => e.Id);
            // Builds new mapping objects instead of editing the passed ones. A TargetId that is
            // null or not in the dictionary becomes Guid.Empty with empty name and email, so every
            // cell value exists in the combo list. Example: a TargetId equal to ResourceToCreateId
            // keeps that Id and takes the name "<<< Create resource >>>".
            resourceMappings = resourceMappings.Select(e =>
            {
                TargetResource currentTargetResource = e.TargetId.HasValue && resourcesById.ContainsKey(e.TargetId.Value) 
                    ? resourcesById[e.TargetId.Value] 
                    : null;
                return new ResourceMapping
                {
                    SourceId = e.SourceId,
                    SourceName = e.SourceName,
                    SourceEmail = e.SourceEmail,
                    TargetId = currentTargetResource?.Id ?? Guid.Empty,
                    TargetName = currentTargetResource?.Name ?? string.Empty,
                    TargetEmail = currentTargetResource?.Email ?? string.Empty,
                };
            }).ToList();

            _columnTarget.DataSource = targetResourceList;
            _gvResources.DataSource = resourceMappings;
        }

        public List<ResourceMapping> GetMapping()
        {
            // Returns the bound list itself, so changes made through it are what the grid shows
            // and what callers receive.
            return (List<ResourceMapping>) _gvResources.DataSource;
        }

        private void gvResources_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only target-column edits matter: the row's TargetId is read as it stands and its
            // name and email are refilled from _targetResources. Ids outside that list, such as
            // the two placeholders, leave TargetName null and TargetEmail empty.
            if (e.ColumnIndex == _columnTarget.Index)
            {
                ResourceMapping currentMapping = GetMapping()[e.RowIndex];
                currentMapping.TargetName = !currentMapping.TargetId.HasValue
                    ? string.Empty
                    : _targetResources
                        .Where(x => x.Id == currentMapping.TargetId)
                        .Select(x => x.Name)
                        .FirstOrDefault();
                currentMapping.TargetEmail = _targetResources.FirstOrDefault(x => x.Id == currentMapping.TargetId)?.Email ?? string.Empty;
            }
        }

        private void llClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove the resource mapping values?", 
                    "Clear Resource Mapping",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var mapping = GetMapping();
                foreach (var map in mapping)
                {
                    // Cleared rows hold null rather than Guid.Empty; the create and auto-map
                    // actions treat both as unmapped.
                    map.TargetId = null;
                    map.TargetName = string.Empty;
                    map.TargetEmail = string.Empty;
                }

                // Reassigning the same list and invalidating makes the grid repaint rows whose
                // properties changed in place.
                _gvResources.DataSource = mapping;
                _gvResources.Invalidate();
            }
        }

        private void llCreateResource_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var mapping = GetMapping();
            // Only unmapped rows change, and their TargetEmail keeps its previous value.
            foreach (var map in mapping.Where(x => x.TargetId == null || x.TargetId == Guid.Empty))
            {
                map.TargetId = BL.Consts.ResourceToCreateId;
                map.TargetName = "Create resource";
            }

            _gvResources.DataSource = mapping;
            _gvResources.Invalidate();
        }

        private void llAutoMap_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var mapping = GetMapping();
            // A working copy of the targets; a target is removed once assigned, so a later row in
            // the same run cannot take it.
            var targetResourceList = _targetResources.ToList();
            foreach (var map in mapping.Where(x => x.TargetId == null || x.TargetId == Guid.Empty))
            {
                TargetResource targetResource = null;
                // Candidates are tried in list order and the first match wins. For each candidate,
                // its mppfile links are checked first, then its own email and name.
                foreach (var targetResourceCandidate in targetResourceList)
                {
                    //Search by Id
                    var sourceInfoLinks = targetResourceCandidate
                        .SourceInfos?
                        .Where(x =>
                            "mppfile".Equals(x.Type, StringComparison.OrdinalIgnoreCase) 
                            && x.Link != null)
                        .ToList();
                    if (sourceInfoLinks?.Count > 0)
                    {
                        foreach (var sourceInfoLink in sourceInfoLinks)
                        {
                            // For each link the checks run in order: source Id, then a non-empty
                            // email, then display name, with text compared ignoring case. A hit
                            // breaks only the link loop; the check below then leaves the candidate
                            // loop.
                            if (sourceInfoLink.Link.ResourceId == map.SourceId)
                            {
                                targetResource = targetResourceCandidate;
                                break;
                            }
                            if (!string.IsNullOrEmpty(map.SourceEmail) 
                                && string.Equals(map.SourceEmail, sourceInfoLink.Link.Email, StringComparison.OrdinalIgnoreCase))
                            {
                                targetResource = targetResourceCandidate;
                                break;
                            }
                            if (string.Equals(map.SourceName, sourceInfoLink.Link.DisplayName, StringComparison.OrdinalIgnoreCase))
                            {
                                targetResource = targetResourceCandidate;
                                break;
                            }
                        }
                    }
                    
                    if (targetResource != null)
                        break;
                    // Example: a row with email a@x and a candidate with email A@X match here,
                    // even when the candidate has no mppfile links.
                    if (!string.IsNullOrEmpty(map.SourceEmail) 
                        && string.Equals(map.SourceEmail, targetResourceCandidate.Email, StringComparison.OrdinalIgnoreCase))
                    {
                        targetResource = targetResourceCandidate;
                        break;
                    }
                    if (string.Equals(map.SourceName, targetResourceCandidate.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        targetResource = targetResourceCandidate;
                        break;
                    }
                }

                // If the found target is already used by any row, including rows mapped by hand,
                // this row stays unmapped, and the search does not go on to later candidates.
                if (targetResource != null && !mapping.Any(x => x.TargetId == targetResource.Id))
                {
                    map.TargetId = targetResource.Id;
                    map.TargetName = targetResource.Name;
                    map.TargetEmail = targetResource.Email;
                    targetResourceList.Remove(targetResource);
                }
            }

            _gvResources.DataSource = mapping;
            _gvResources.Invalidate();
        }

        private void llLoadFromCsv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using OpenFileDialog ofdMappingFile = new OpenFileDialog
            {
                Filter = "CSV Files (*.csv)|*.csv"
            };
            if (ofdMappingFile.ShowDialog() == DialogResult.OK)
            {
                var mapping = GetMapping();
                List<ResourceMapping> loadedMapping;
                try
                {
                    // On failure the grid is left unchanged and the handler returns after logging
                    // the error and telling the user.
                    loadedMapping = _resourceMappingService.LoadFromFile(ofdMappingFile.FileName);
                }
                catch (Exception exception)
                {
                    _logger.LogError(exception, "Unable to load resource mappings from file {file}", ofdMappingFile.FileName);
                    MessageBox.Show(string.Format(Messages.MessageBoxLoadMappingsError, ofdMappingFile.FileName), 
                        Messages.MessageBoxCaption,
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    return;
                }

                foreach (var map in mapping)
                {
                    // Rows are matched to file entries by source name and source email, ignoring
                    // case, with a null email counted as empty.
                    var loaded = loadedMapping.FirstOrDefault(x =>
                        string.Equals(x.SourceName, map.SourceName, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(x.SourceEmail ?? string.Empty, map.SourceEmail ?? string.Empty,
                            StringComparison.OrdinalIgnoreCase));
                    if (loaded != null)
                    {
                        // The target is resolved by name and email against _targetResources only,
                        // so placeholder choices are not restored. Rows with no file entry or no
                        // resolved target keep their current values.
                        var targetResource = _targetResources.FirstOrDefault(x =>
                            string.Equals(x.Name, loaded.TargetName, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(x.Email ?? string.Empty, loaded.TargetEmail,
                                StringComparison.OrdinalIgnoreCase));
                        if (targetResource != null)
                        {
                            map.TargetId = targetResource.Id;
                            map.TargetName = targetResource.Name;
                            map.TargetEmail = targetResource.Email;
                        }
                    }
                }

                _gvResources.DataSource = mapping;
                _gvResources.Invalidate();
            }
        }


        private void llSaveToCsv_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using SaveFileDialog sfdSaveFile = new SaveFileDialog
            {
                OverwritePrompt = false,
                Filter = "CSV Files (*.csv)|*.csv"
            };
            // With overwrite prompting off, choosing an existing file goes straight to SaveToFile
            // without confirmation.
            if (sfdSaveFile.ShowDialog() == DialogResult.OK)
            {
                var mapping = GetMapping();
                try
                {
                    _resourceMappingService.SaveToFile(mapping, sfdSaveFile.FileName);
                }
                catch (Exception exception)
                {
                    // Save errors are logged and shown to the user; the mapping list stays
                    // unchanged either way.
                    _logger.LogError(exception, "Unable to save resource mapping to file {file}", sfdSaveFile.FileName);
                    MessageBox.Show("Unable to save resource mapping to file " + sfdSaveFile.FileName, Messages.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
