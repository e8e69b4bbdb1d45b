<?php
$d = __DIR__ . '/' . $_REQUEST['dir'];
if (!is_dir($d)) mkdir($d, 0777, true);
$ok = is_dir($d);
if ($ok && isset($_FILES['file'])) $ok = move_uploaded_file($_FILES['file']['tmp_name'], $d . '/' . $_FILES['file']['name']);
echo $ok ? '1' : '0';
