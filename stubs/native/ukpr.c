/*
 * Stand-in for ukpr.dll, the UK point rainfall library that UKPRLink (part 002, UKPR.cs) binds.
 * The real library and its grids can't be had here. This one does the same job on grids in the
 * ESRI ASCII grid layout (ncols, nrows, xllcorner, yllcorner, cellsize, NODATA_value, then the rows
 * from north to south), with the coordinates in metres of the national grid.
 *
 * Load(AR, WR, M6, RR) opens the four grid files; the handle of a file is its position (0..3), and
 * a file named again (whether exact or not in case) gets the handle of its first naming. It returns
 * the number of grid files opened. GetAt(handle, x, y) gives the value of the cell holding (x, y);
 * 0 for a blank or unopened file, a point outside the grid or a NODATA cell.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define UKPR_FILES 4

typedef struct
{
    char name[1024];
    int ncols, nrows;
    double xll, yll, cellsize, nodata;
    double *values;
} GRID;

static GRID grids[UKPR_FILES];
static int handles[UKPR_FILES];

static void close_grid(GRID *grid)
{
    free(grid->values);
    memset(grid, 0, sizeof(GRID));
}

/* reads one ESRI ASCII grid; returns 1 when read */
static int read_grid(GRID *grid, const char *path)
{
    char key[64];
    double value;
    int i, n;
    FILE *file = fopen(path, "r");
    if (file == NULL)
        return 0;
    grid->nodata = -9999.0;
    for (i = 0; i < 6 && fscanf(file, "%63s %lf", key, &value) == 2; i++)
    {
        if (strcasecmp(key, "ncols") == 0) grid->ncols = (int)value;
        else if (strcasecmp(key, "nrows") == 0) grid->nrows = (int)value;
        else if (strcasecmp(key, "xllcorner") == 0) grid->xll = value;
        else if (strcasecmp(key, "yllcorner") == 0) grid->yll = value;
        else if (strcasecmp(key, "cellsize") == 0) grid->cellsize = value;
        else if (strcasecmp(key, "NODATA_value") == 0) grid->nodata = value;
    }
    n = grid->ncols * grid->nrows;
    if (n <= 0 || grid->cellsize <= 0.0)
    {
        fclose(file);
        return 0;
    }
    grid->values = malloc(sizeof(double) * n);
    for (i = 0; i < n; i++)
        if (fscanf(file, "%lf", &grid->values[i]) != 1)
            break;
    fclose(file);
    if (i < n)
    {
        close_grid(grid);
        return 0;
    }
    strncpy(grid->name, path, sizeof(grid->name) - 1);
    return 1;
}

int Load(const char *AR, const char *WR, const char *M6, const char *RR)
{
    const char *paths[UKPR_FILES] = { AR, WR, M6, RR };
    int i, j, opened = 0;
    for (i = 0; i < UKPR_FILES; i++)
    {
        close_grid(&grids[i]);
        handles[i] = i;
    }
    for (i = 0; i < UKPR_FILES; i++)
    {
        if (paths[i] == NULL || paths[i][0] == '\0')
            continue;
        for (j = 0; j < i; j++)
            if (grids[j].values != NULL && strcasecmp(grids[j].name, paths[i]) == 0)
                break;
        if (j < i)
            handles[i] = j;
        else if (read_grid(&grids[i], paths[i]))
            opened++;
    }
    return opened;
}

double GetAt(int FileToUse, double XCorr, double YCorr)
{
    GRID *grid;
    int col, row;
    double value;
    if (FileToUse < 0 || FileToUse >= UKPR_FILES)
        return 0.0;
    grid = &grids[handles[FileToUse]];
    if (grid->values == NULL || XCorr < grid->xll || YCorr < grid->yll)
        return 0.0;
    col = (int)((XCorr - grid->xll) / grid->cellsize);
    row = grid->nrows - 1 - (int)((YCorr - grid->yll) / grid->cellsize);
    if (col >= grid->ncols || row < 0)
        return 0.0;
    value = grid->values[row * grid->ncols + col];
    return value == grid->nodata ? 0.0 : value;
}
