<?php
$r = array();
for ($i = 1; isset($_REQUEST["a$i"]); $i++) {
    $f = __DIR__ . '/' . $_REQUEST["a$i"];
    $r[] = is_file($f) ? file_get_contents($f) : '&';
}
echo implode('$', $r);
