<?php
// Reads the files named a1, a2, ... like read_filenae7.php.
include __DIR__ . '/read_filenae7.php';
